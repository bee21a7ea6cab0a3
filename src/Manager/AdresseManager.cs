/*
 * Reads addresses through TorvoTroEF for callers that pass a LINQ predicate, returning either the
 * first match or all matches as new adresse objects. Both query methods open their own short-lived
 * context, project each row so text fields are trimmed and null or empty values replaced, then
 * copy the projection into fresh adresse instances. The single method returns "" for missing text,
 * while the list method returns "-". Any exception in either method ends in a null result.
 */
using TorvoTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace TorvoTro.Manager
{
    public class AdresseManager : service
    {
        /// <summary>
        /// Holds the shared AdresseManager handed out by Instance; it is created on the first read
        /// and reused afterwards.
        /// </summary>
        private static AdresseManager _instance;

        public static AdresseManager Instance
        {
            // Builds the manager only when _instance is still null, so every later read returns
            // the same object.
            get
            {
                object instanceLocker = new object();
                lock (instanceLocker)
                {
                    if (_instance == null)
                    {
                        _instance = new AdresseManager();
                    }
                    return _instance;
                }
            }
        }

        TorvoTroEF db = new TorvoTroEF();

        /// <summary>
        /// Runs the caller's predicate against adresse in a new context and returns the first
        /// matching row, normalised, or null.
        /// </summary>
        public adresse GetAdresseByCondition(System.Linq.Expressions.Expression<Func<adresse, bool>> myWhere)
        {
            try
            {
                using (var context = new TorvoTroEF())
                {
                    // The projection replaces null or empty text with "" and a null code_postal
                    // with 0, and trims the rest, e.g. " Paris " becomes "Paris"; ToList loads
                    // every matching row before the first is taken.
                    var query = context.adresse.Where(myWhere)
                            .Select(u => new
                            {
                                id = u.id,
                                name = (u.name == null || u.name == "") ? "" : u.name.Trim(),
                                code_postal = (u.code_postal == null ? 0 : u.code_postal.Value),
                                localite = (u.localite == null || u.localite == "") ? "" : u.localite.Trim(),
                                ville = (u.ville == null || u.ville == "") ? "" : u.ville.Trim(),
                                text = (u.text == null || u.text == "") ? "" : u.text.Trim(),
                                pays = (u.pays == null || u.pays == "") ? "" : u.pays.Trim(),
                                longitude = (u.longitude == null || u.longitude == "") ? "" : u.longitude.Trim(),
                                latitude = (u.latitude == null || u.latitude == "") ? "" : u.latitude.Trim(),
                                indication = (u.indication == null || u.indication == "") ? "" : u.indication.Trim()

                            }).ToList();
                    // Copies only the first projected row into a new adresse; with no match
                    // FirstOrDefault gives null.
                    return query != null ? query.Select(u => new adresse
                    {
                        id = u.id,
                        name = u.name,
                        code_postal = u.code_postal,
                        localite = u.localite,
                        ville = u.ville.Trim(),
                        text = u.text.Trim(),
                        pays = u.pays.Trim(),
                        longitude = u.longitude.Trim(),
                        latitude = u.latitude.Trim(),
                        indication = u.indication.Trim(),
                    }).FirstOrDefault() : default(adresse);
                }
            }
            catch (Exception ex)
            {
                // A failing query or mapping returns null, the same value as when nothing matches.
                return default(adresse);
            }
        }

        /// <summary>
        /// Works like GetAdresseByCondition but returns every match, sorted by name, with "-" in
        /// place of missing text.
        /// </summary>
        public List<adresse> GetByExpression(System.Linq.Expressions.Expression<Func<adresse, bool>> myWhere)
        {
            try
            {
                using (var context = new TorvoTroEF())
                {
                    // Sorting uses the stored name before the "-" substitution, so a null pays,
                    // for example, comes back as "-".
                    var query = context.adresse.Where(myWhere).OrderBy(c => c.name)
                            .Select(u => new
                            {
                                id = u.id,
                                name = (u.name == null || u.name == "") ? "-" : u.name.Trim(),
                                code_postal = (u.code_postal == null ? 0 : u.code_postal.Value),
                                localite = (u.localite == null || u.localite == "") ? "-" : u.localite.Trim(),
                                ville = (u.ville == null || u.ville == "") ? "-" : u.ville.Trim(),
                                text = (u.text == null || u.text == "") ? "-" : u.text.Trim(),
                                pays = (u.pays == null || u.pays == "") ? "-" : u.pays.Trim(),
                                longitude = (u.longitude == null || u.longitude == "") ? "-" : u.longitude.Trim(),
                                latitude = (u.latitude == null || u.latitude == "") ? "-" : u.latitude.Trim(),
                                indication = (u.indication == null || u.indication == "") ? "-" : u.indication.Trim()
                            }).ToList();
                    if (query != null)
                    {
                        List<adresse> list = new List<adresse>();
                        // Each projected row becomes a new adresse in the sorted order; when
                        // nothing matches the loop adds nothing and an empty list is returned.
                        foreach (var u in query)
                        {
                            adresse model = new adresse();
                            model.id = u.id;
                            model.name = u.name;
                            model.code_postal = u.code_postal;
                            model.localite = u.localite;
                            model.ville = u.ville.Trim();
                            model.text = u.text.Trim();
                            model.pays = u.pays.Trim();
                            model.longitude = u.longitude.Trim();
                            model.latitude = u.latitude.Trim();
                            model.indication = u.indication.Trim();
                            list.Add(model);
                        }
                        return list;
                    }
                    else
                    {
                        return default(List<adresse>);
                    }
                }
            }
            catch
            {
                // On any exception the caller receives null, not an empty list.
                return default(List<adresse>);
            }
        }


    }
}
