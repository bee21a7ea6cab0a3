/*
 * Reads service rows and their categories from the TorvoTroEF context and returns them as plain
 * objects, with blank text, zero ids and false flags in place of missing values. GetServiceByID
 * and GetServiceByCondition each run a caller-supplied filter on the service table and project the
 * columns into an anonymous shape. They copy that shape into new service objects, then call
 * GetCategorieByCondition to fill the category of any service with a non-zero category id. Each
 * method opens and disposes its own context, so the objects handed back are detached from it. Any
 * exception inside a method's try block is caught and turned into a null result instead of
 * reaching the caller.
 */
using TorvoTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace TorvoTro.Manager
{
    public class ServiceManager : service
    {
        private TorvoTroEF db = new TorvoTroEF();
        /// <summary>
        /// Lazily created single instance returned by Instance; it stays null until the first read
        /// of that property.
        /// </summary>
        private static ServiceManager _instance;
        private static readonly object _lock = new object();
        public static ServiceManager Instance
        {
            get
            {
                // Taking the lock on every read stops two threads that reach Instance together
                // from both seeing null and building separate objects. Later reads still take the
                // lock but only return the stored instance.
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ServiceManager();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Returns the first category matching the filter, with text trimmed and blanks for missing
        /// values, or null when nothing matches or the query throws. Example: a row with titreFr "
        /// Soins " and ordre null comes back with titreFr "Soins" and ordre 0.
        /// </summary>
        private categorie GetCategorieByCondition(System.Linq.Expressions.Expression<Func<categorie, bool>> myWhere)
        {
            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    // The null checks and Trim calls sit inside the projection expression, so they
                    // become part of the database query. ToList loads every matching row before
                    // FirstOrDefault keeps the first, so a filter matching many rows reads them
                    // all but returns only one.
                    var query = db.categorie.Where(myWhere).Select(u => new
                    {
                        id = u.id,
                        titreFr = string.IsNullOrEmpty(u.titreFr) ? "" : u.titreFr.Trim(),
                        descriptionFr = string.IsNullOrEmpty(u.descriptionFr) ? "" : u.descriptionFr.Trim(),
                        image = string.IsNullOrEmpty(u.image) ? "" : u.image.Trim(),
                        image_banner = string.IsNullOrEmpty(u.image_banner) ? "" : u.image_banner.Trim(),
                        image_carre = string.IsNullOrEmpty(u.image_carre) ? "" : u.image_carre.Trim(),
                        publication = u.publication== null ? false : u.publication,
                        ordre = u.ordre == null ? 0 : u.ordre.Value,
                        titre_seo = string.IsNullOrEmpty(u.titre_seo) ? "" : u.titre_seo.Trim(),
                        description_seo = string.IsNullOrEmpty(u.description_seo) ? "" : u.description_seo.Trim(),
                        keyword_seo = string.IsNullOrEmpty(u.keyword_seo) ? "" : u.keyword_seo.Trim(),
                    }).ToList().FirstOrDefault();

                    // No matching row gives null here, the same result as a failed query, so
                    // callers cannot tell the two apart.
                    if (query == null) return null;

                    // The values are copied into a new entity after the query because LINQ to
                    // Entities cannot construct an entity type inside a projection. The result is
                    // not tracked by the context, which is disposed when this method returns.
                    categorie categorie= new categorie
                    {
                        id = query.id,
                        titreFr = query.titreFr,
                        descriptionFr = query.descriptionFr,
                        image = query.image,
                        image_banner = query.image_banner,
                        image_carre = query.image_carre,
                        publication = query.publication,
                        ordre = query.ordre,
                        titre_seo = query.titre_seo,
                        description_seo = query.description_seo,
                        keyword_seo = query.keyword_seo,
                    };

                    return categorie;
                }
                catch (Exception ex)
                {
                    // any error return null;
                    return null;
                }
            }

        }

        /// <summary>
        /// Takes any filter expression, not only an id, and returns the first matching service with
        /// its category attached, or null when nothing matches or a step in the try block throws.
        /// </summary>
        public service GetServiceByID(System.Linq.Expressions.Expression<Func<service, bool>> myWhere)
        {

            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    // Applies the same null-to-default rules as the category projection. A missing
                    // insertion date becomes the fixed date 1 January 1001, and missing prices and
                    // ids become 0, so a row with prix null and promotion_id null returns prix 0
                    // and promotion_id 0.
                    var query = db.service.Where(myWhere).Select(u => new
                    {
                        id = u.id,
                        titreFr = string.IsNullOrEmpty(u.titreFr) ? "" : u.titreFr.Trim(),
                        labelFr = string.IsNullOrEmpty(u.labelFr) ? "" : u.labelFr.Trim(),
                        descriptionFr = string.IsNullOrEmpty(u.descriptionFr) ? "" : u.descriptionFr.Trim(),
                        description_Fr = string.IsNullOrEmpty(u.description_Fr) ? "" : u.description_Fr.Trim(),
                        duree_prestation = string.IsNullOrEmpty(u.duree_prestation) ? "" : u.duree_prestation.Trim(),
                        image = string.IsNullOrEmpty(u.image) ? "" : u.image.Trim(),
                        alt = string.IsNullOrEmpty(u.alt) ? "" : u.alt.Trim(),
                        title = string.IsNullOrEmpty(u.title) ? "" : u.title.Trim(),
                        categorie_id = u.categorie_id == null ? 0 : u.categorie_id.Value,
                        date_insertion = u.date_insertion == null ? new DateTime(1001, 1, 1) : u.date_insertion,
                        etat = u.etat == null ? false : u.etat,
                        prix = u.prix == null ? 0 : u.prix,
                        prix_promo = u.prix_promo == null ? 0 : u.prix_promo,
                        isVip = u.isVip == null ? false : u.isVip,
                        uuid = string.IsNullOrEmpty(u.uuid) ? "" : u.uuid.Trim(),
                        promotion_id = u.promotion_id == null ? 0 : u.promotion_id.Value,

                        titre_seo = string.IsNullOrEmpty(u.titre_seo) ? "" : u.titre_seo.Trim(),
                        description_seo = string.IsNullOrEmpty(u.description_seo) ? "" : u.description_seo.Trim(),
                        keyword_seo = string.IsNullOrEmpty(u.keyword_seo) ? "" : u.keyword_seo.Trim(),




                    }).ToList().FirstOrDefault();

                    if (query == null) return null;

                    // The copy out of the anonymous shape is needed for the same reason as in
                    // GetCategorieByCondition; the service query itself loads no category.
                    service service = new service
                    {
                        id = query.id,
                        titreFr = query.titreFr,
                        labelFr = query.labelFr,
                        descriptionFr = query.descriptionFr,
                        description_Fr = query.description_Fr,
                        duree_prestation = query.duree_prestation,
                        image = query.image,
                        alt = query.alt,
                        title = query.title,
                        categorie_id = query.categorie_id,
                        date_insertion = query.date_insertion,
                        etat = query.etat,
                        prix = query.prix,
                        prix_promo = query.prix_promo,
                        isVip = query.isVip,
                        uuid = query.uuid,
                        promotion_id = query.promotion_id,

                        titre_seo = query.titre_seo,
                        description_seo = query.description_seo,
                        keyword_seo = query.keyword_seo

                    };

                    // The projection already turned a missing category id into 0, so the id cannot
                    // be null here, and 0 is the case that skips the lookup.
                    if (service.categorie_id != 0 && service.categorie_id != null)
                    {
                        // The lookup opens its own context next to the one still open here, so
                        // each service with a category costs one extra database round trip.
                        service.categorie = GetCategorieByCondition(c => c.id == service.categorie_id);
                        if (service.categorie == null)
                        {
                            // An empty category stands in when the lookup finds nothing or fails,
                            // so service.categorie is non-null whenever the id is non-zero. With
                            // id 0 the property is left unset.
                            service.categorie = new categorie();
                        }
                    }

                    return service;
                }
                catch (Exception ex)
                {
                    // any error return null;
                    return null;
                }
            }

        }


        /// <summary>
        /// Returns every service matching the filter, each built and given a category the same way
        /// as in GetServiceByID. An empty result gives an empty list, while an exception thrown in
        /// this method gives null instead of a partial list.
        /// </summary>
        public List<service> GetServiceByCondition(System.Linq.Expressions.Expression<Func<service, bool>> myWhere)
        {

            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    // ToList runs the service query once and loads all matching rows, so the
                    // category lookups in the loop start only after those rows have been read.
                    var query = db.service.Where(myWhere).Select(u => new
                    {
                        id = u.id,
                        titreFr = string.IsNullOrEmpty(u.titreFr) ? "" : u.titreFr.Trim(),
                        labelFr = string.IsNullOrEmpty(u.labelFr) ? "" : u.labelFr.Trim(),
                        descriptionFr = string.IsNullOrEmpty(u.descriptionFr) ? "" : u.descriptionFr.Trim(),
                        description_Fr = string.IsNullOrEmpty(u.description_Fr) ? "" : u.description_Fr.Trim(),
                        duree_prestation = string.IsNullOrEmpty(u.duree_prestation) ? "" : u.duree_prestation.Trim(),
                        image = string.IsNullOrEmpty(u.image) ? "" : u.image.Trim(),
                        alt = string.IsNullOrEmpty(u.alt) ? "" : u.alt.Trim(),
                        title = string.IsNullOrEmpty(u.title) ? "" : u.title.Trim(),
                        categorie_id = u.categorie_id == null ? 0 : u.categorie_id.Value,
                        date_insertion = u.date_insertion == null ? new DateTime(1001, 1, 1) : u.date_insertion,
                        etat = u.etat == null ? false : u.etat,
                        prix = u.prix == null ? 0 : u.prix,
                        prix_promo = u.prix_promo == null ? 0 : u.prix_promo,
                        isVip = u.isVip == null ? false : u.isVip,
                        uuid = string.IsNullOrEmpty(u.uuid) ? "" : u.uuid.Trim(),
                        promotion_id = u.promotion_id == null ? 0 : u.promotion_id.Value,
                        titre_seo = string.IsNullOrEmpty(u.titre_seo) ? "" : u.titre_seo.Trim(),
                        description_seo = string.IsNullOrEmpty(u.description_seo) ? "" : u.description_seo.Trim(),
                        keyword_seo = string.IsNullOrEmpty(u.keyword_seo) ? "" : u.keyword_seo.Trim(),

                    }).ToList();

                    List<service> listService = new List<service>();
                    foreach (var q in query)
                    {
                        service service = new service
                        {
                            id = q.id,
                            titreFr = q.titreFr,
                            labelFr = q.labelFr,
                            descriptionFr = q.descriptionFr,
                            description_Fr = q.description_Fr,
                            duree_prestation = q.duree_prestation,
                            image = q.image,
                            alt = q.alt,
                            title = q.title,
                            categorie_id = q.categorie_id,
                            date_insertion = q.date_insertion,
                            etat = q.etat,
                            prix = q.prix,
                            prix_promo = q.prix_promo,
                            isVip = q.isVip,
                            uuid = q.uuid,
                            promotion_id = q.promotion_id,

                            titre_seo = q.titre_seo,
                            description_seo = q.description_seo,
                            keyword_seo = q.keyword_seo
                        };

                        // The lookup runs again for every service, even when several share a
                        // category id, so ten services in one category cause ten identical
                        // category queries.
                        if (service.categorie_id != 0 && service.categorie_id != null)
                        {
                            service.categorie = GetCategorieByCondition(c => c.id == service.categorie_id);
                            if (service.categorie == null)
                            {
                                service.categorie = new categorie();
                            }
                        }

                        listService.Add(service);

                    }

                    // The list has one entry per matching row, in the order the query returned
                    // them, each with categorie set whenever its category id is non-zero.
                    return listService;
                }
                catch (Exception ex)
                {
                    // any error return null;
                    return null;
                }
            }

        }



    }
}
