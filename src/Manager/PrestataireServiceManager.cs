/*
 * Keeps one shared manager that loads prestataire_service link rows through Entity Framework for a
 * caller-supplied filter and returns new objects, with each non-zero service id resolved through
 * ServiceManager.
 */
using TorvoTro.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace TorvoTro.Manager
{
    /// <summary>
    /// Manager class for prestataire_service
    /// </summary>
    public class PrestataireServiceManager : prestataire_service
    {
        /// <summary>
        /// Singleton Implemetation
        /// </summary>
        #region Fields
        TorvoTroEF db = new TorvoTroEF();
        private static PrestataireServiceManager _instance;
        private static readonly object _instanceLock = new object();
        #endregion
        #region Public Methods
        /// <summary>
        /// Creates the instance lazily on first access, and every later call returns that same
        /// object.
        /// </summary>
        public static PrestataireServiceManager Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new PrestataireServiceManager();
                    }
                    return _instance;
                }

            }
        }

        public List<prestataire_service> GetPrestataireServiceByExpression(Expression<Func<prestataire_service, bool>> myWhere)
        {
            try { 
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // Only the three ids are projected, so no navigation property comes from this
                    // query; they are set on the new objects below.
                    var result = db.prestataire_service.Where(myWhere).Select(u => new { id = u.id, id_prestataire = u.id_prestataire == null ? 0 : u.id_prestataire, id_service = u.id_service == null ? 0 : u.id_service }).ToList();
                    var resultList = new List<prestataire_service>();
                    foreach (var element in result)
                    {
                        var myTarget = new prestataire_service();
                        myTarget.id = element.id;
                        myTarget.id_prestataire = element.id_prestataire;
                        myTarget.id_service = element.id_service;

                        if (myTarget.id_service != 0)
                        {
                            myTarget.service = ServiceManager.Instance.GetServiceByID(x => x.id == myTarget.id_service);
                            // A service id of zero skips the lookup and leaves service null, but a
                            // non-zero id whose lookup returns null gets an empty service object
                            // instead.
                            if(myTarget.service == null)
                                myTarget.service = new service();

                        }

                        resultList.Add(myTarget);
                    }
                    return resultList;
                }

            }
            catch(Exception ex)
            {
                // Any exception yields null rather than an empty list, so callers must check for
                // null.
                return null;
            }
        }

        #endregion



    }
}
