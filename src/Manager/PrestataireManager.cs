/*
 * Loads service-provider records through Entity Framework and turns them into plain objects with
 * defaults filled in. GetByExpression queries providers and replaces empty text with "-" and null
 * numbers with 0 or false. For each provider it then loads the address through AdresseManager and
 * the service links through GetPrestataireServiceByExpression, which in turn fetches each linked
 * service through ServiceManager. GetPrestataireByService goes the other way, from link rows to
 * the providers they point at, by calling GetByExpression once per link. Each query opens its own
 * short-lived context, and any exception makes a method return null instead of a list.
 */
using TorvoTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace TorvoTro.Manager
{
    /// <summary>
    /// Gestions liées au modèle prestataire
    /// </summary>
    public class PrestataireManager : prestataire
    {
        /// <summary>
        /// Instancier de la class
        /// </summary>
        private static PrestataireManager _instance;
        /// <summary>
        /// Creates the shared manager on first read and hands back that same instance afterwards.
        /// </summary>
        public static PrestataireManager Instance
        {
            get
            {
                object obj = new object();
                lock (obj)
                {
                    if (_instance == null)
                    {
                        _instance = new PrestataireManager();
                    }
                    return _instance;
                }

            }
        }

        private TorvoTroEF db = new TorvoTroEF();

        /// <summary>
        /// Liste de liaison entre prestataire et service
        /// </summary>
        public List<prestataire_service> GetPrestataireServiceByExpression(System.Linq.Expressions.Expression<Func<prestataire_service, bool>> myWhere)
        {
            // Returns null instead of throwing when the query fails; GetByExpression turns that
            // null into an empty list.
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // Null foreign keys become 0 in the projection, so the links built below hold
                    // 0 rather than null for a missing provider or service.
                    var req = db.prestataire_service.Where(myWhere).Select(u => new { u.id, id_prestataire = (u.id_prestataire == null) ? 0 : u.id_prestataire, id_service = (u.id_service == null) ? 0 : u.id_service }).ToList();
                    var result = new List<prestataire_service>();

                    foreach (var item in req)
                    {
                        prestataire_service obj = new prestataire_service();
                        obj.id = item.id;
                        obj.id_prestataire = item.id_prestataire;
                        obj.id_service = item.id_service;

                        // A link with service id 0, including one stored as null, keeps a null
                        // service. A nonzero id whose lookup finds nothing gets an empty service
                        // object instead.
                        if (obj.id_service != 0)
                        {
                            // This runs one service query per link row, so a provider with three
                            // services costs three extra lookups.
                            obj.service = ServiceManager.Instance.GetServiceByID(x => x.id == obj.id_service);

                            if (obj.service == null)
                            {
                                obj.service = new service();
                            }
                        }

                        result.Add(obj);
                    }

                    return result;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps each link row matching the condition to its provider, in link order. The result has
        /// one entry per link, so a provider linked to two matching services appears twice.
        /// </summary>
        public List<prestataire> GetPrestataireByService(System.Linq.Expressions.Expression<Func<prestataire_service, bool>> myWhere)
        {
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    var req = db.prestataire_service.Where(myWhere).Select(u => new { u.id, id_prestataire = (u.id_prestataire == null) ? 0 : u.id_prestataire, id_service = (u.id_service == null) ? 0 : u.id_service }).ToList();
                    var result = new List<prestataire>();
                    var prestataireObject = new prestataire();

                    foreach (var item in req)
                    {
                        // Each call runs a full GetByExpression, which also loads the provider's
                        // address and all its links. An unmatched provider id yields an empty
                        // prestataire in its place. If GetByExpression fails and returns null,
                        // FirstOrDefault throws and this whole method returns null.
                        prestataireObject = GetByExpression(x => x.id == item.id_prestataire).FirstOrDefault();

                        if (prestataireObject == null)
                        {
                            prestataireObject = new prestataire();
                        }

                        result.Add(prestataireObject);
                    }

                    return result;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Lise des Prestataires. En cas d'echec, la fonction retourne nulle
        /// </summary>
        public List<prestataire> GetByExpression(System.Linq.Expressions.Expression<Func<prestataire, bool>> myWhere)
        {
            // Any exception raised while building the list makes the method return null rather
            // than a partial list.
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // Rows are sorted by id. Null or empty text columns become "-" and other text
                    // is trimmed. Null numeric columns become 0 and a null publication flag
                    // becomes false, so a provider with no email reads "-" and one with no address
                    // id reads 0.
                    var req = db.prestataire.Where(myWhere).OrderBy(c => c.id).
                        Select(u => new
                        {
                            u.id,
                            nom_prenom = (string.IsNullOrEmpty(u.nom_prenom)) ? "-": u.nom_prenom.Trim(),
                            email = (string.IsNullOrEmpty(u.email)) ? "-" : u.email.Trim(),
                            adresse = (string.IsNullOrEmpty(u.adresse)) ? "-" : u.adresse.Trim(),
                            tel = (string.IsNullOrEmpty(u.tel)) ? "-" : u.tel.Trim(),
                            id_fournisseur = (u.id_fournisseur == null) ? 0 : u.id_fournisseur,
                            login = ((string.IsNullOrEmpty(u.login)) ? "-" : u.login.Trim()),
                            motPasse = ((string.IsNullOrEmpty(u.motPasse)) ? "-" : u.motPasse.Trim()),
                            activite = ((string.IsNullOrEmpty(u.activite)) ? "-" : u.activite.Trim()),
                            avatar = ((string.IsNullOrEmpty(u.avatar)) ? "-" : u.avatar.Trim()),
                            id_service = ((string.IsNullOrEmpty(u.id_service)) ? "-" : u.id_service.Trim()),
                            date_insertion = ((string.IsNullOrEmpty(u.date_insertion)) ? "-" : u.date_insertion.Trim()),
                            formation = ((string.IsNullOrEmpty(u.formation)) ? "-" : u.formation.Trim()),
                            experience = ((string.IsNullOrEmpty(u.experience)) ? "-" : u.experience.Trim()),
                            publication = (u.publication == null) ? false : u.publication,
                            email_notification = (u.email_notification == null) ? 0 : u.email_notification,
                            sexe_client = ((string.IsNullOrEmpty(u.sexe_client)) ? "-" : u.sexe_client.Trim()),
                            sexe_prestataire = ((string.IsNullOrEmpty(u.sexe_prestataire)) ? "-" : u.sexe_prestataire.Trim()),
                            id_adresse = (u.id_adresse == null) ? 0 : u.id_adresse,
                            firstname = ((string.IsNullOrEmpty(u.firstname)) ? "-" : u.firstname.Trim())
                        }
                        ).ToList();

                    List<prestataire> result = new List<prestataire>();

                    foreach (var item in req)
                    {
                        prestataire obj = new prestataire();

                        obj.id = item.id;
                        obj.nom_prenom =item.nom_prenom;
                        obj.email = item.email;
                        obj.adresse = item.adresse;
                        // The values were already trimmed or set to "-" in the projection, so this
                        // second Trim changes nothing.
                        obj.tel = item.tel.Trim();
                        obj.id_fournisseur = item.id_fournisseur;
                        obj.login = item.login.Trim();
                        obj.motPasse = item.motPasse.Trim();
                        obj.activite =item.activite.Trim();
                        obj.avatar = item.avatar;
                        obj.id_service = item.id_service;
                        obj.date_insertion = item.date_insertion;
                        obj.formation = item.formation;
                        obj.experience = item.experience;
                        obj.publication = item.publication;
                        obj.sexe_client = item.sexe_client;
                        obj.email_notification = item.email_notification;
                        obj.id_adresse = item.id_adresse;
                        obj.firstname = item.firstname;
                        obj.sexe_prestataire = item.sexe_prestataire;

                        // A null address id was already turned into 0 above, so this branch runs
                        // only for a nonzero id. A provider with id_adresse 0 keeps adresse1
                        // unset, while a nonzero id with no matching address gets an empty
                        // adresse.
                        if (obj.id_adresse != 0 || obj.id_adresse == null)
                        {
                            obj.adresse1 = AdresseManager.Instance.GetAdresseByCondition(x => x.id == obj.id_adresse);

                            if (obj.adresse1 == null) { obj.adresse1 = new adresse(); }
                        }

                        // Loads this provider's service links, each with its service. A failed
                        // lookup returns null, which is replaced by an empty list so callers can
                        // always enumerate prestataire_service.
                        obj.prestataire_service = GetPrestataireServiceByExpression(x => x.id_prestataire == obj.id);

                        if (obj.prestataire_service == null) { obj.prestataire_service = new List<prestataire_service>(); }


                        result.Add(obj);
                    }
                    return result;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
