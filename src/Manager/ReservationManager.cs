/*
 * Loads reservations from the entity context into detached objects, with every related record
 * attached: schedule, status, service, address, order lines, reservation lines and option lines.
 * The public GetByExpression runs one query for the matching reservations. It then calls a private
 * getter once per reservation for each related table. Each getter opens and disposes its own
 * TorvoTroEF context and projects rows into anonymous objects, turning nulls into defaults and
 * trimming strings. It copies the values into new entity instances and returns null if the query
 * throws. Callers reach everything through the Instance property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using TorvoTro.Models;

namespace TorvoTro.Manager
{
    /// <summary>
    /// Reads through the TorvoTroEF entity context and through the AdresseManager and
    /// ServiceManager singletons.
    /// </summary>
    class ReservationManager : reservation
    {
        /// <summary>
        /// Holds the single shared instance, set on the first read of Instance.
        /// </summary>
        private static ReservationManager _instance;
        /// <summary>
        /// Used by GetByExpression as the value of sexe_prestataire when the column is null or
        /// empty, so callers see this text instead of an empty string.
        /// </summary>
        private string msg001 = "INDIFFERENT";
        private TorvoTroEF db = new TorvoTroEF();

        /// <summary>
        /// Every read after the first returns the same stored object. The getters keep no state
        /// between calls, so one instance can serve all callers.
        /// </summary>
        public static ReservationManager Instance
        {
            get
            {
                object myObject = new object();
                lock (myObject)
                {
                    // Builds the instance only when none exists yet. Later reads return the stored
                    // object unchanged.
                    _instance = ((_instance == null) ? (new ReservationManager()) : _instance);
                    return _instance;
                }
            }
        }

        #region private client

        /// <summary>
        /// Returns the first client matching the caller's predicate, or null when no row matches or
        /// the query throws. The returned client is a fresh object built from the projected values,
        /// not an entity tracked by the context that is disposed at the end of the using block.
        /// </summary>
        private client GetClientByCondition(Expression<Func<client, bool>> myWhere)
        {
            client info;
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // The null-to-default replacements and Trim calls are part of the LINQ query,
                    // so they run before ToList. Each string field comes back as "" or trimmed
                    // text, never null. Numeric fields default to 0 and flags to false. ToList
                    // loads every match before FirstOrDefault keeps the first. No OrderBy is
                    // applied, so which match is first depends on the database.
                    var myInfo = db.client.Where(myWhere).Select(u => new
                    {
                        id = u.id,
                        sexe = (u.sexe == null) ? 0 : u.sexe,
                        nom_prenom = (String.IsNullOrEmpty(u.nom_prenom)) ? "" : u.nom_prenom.Trim(),
                        email = (String.IsNullOrEmpty(u.email)) ? "" : u.email.Trim(),
                        tel = (String.IsNullOrEmpty(u.tel)) ? "" : u.tel.Trim(),
                        code_vip = (u.code_vip == null) ? 0 : u.code_vip,
                        login = (String.IsNullOrEmpty(u.login)) ? "" : u.login.Trim(),
                        motPasse = (String.IsNullOrEmpty(u.motPasse)) ? "" : u.motPasse.Trim(),
                        motPasseMd5 = (String.IsNullOrEmpty(u.motPasseMd5)) ? "" : u.motPasseMd5.Trim(),
                        adresse = (String.IsNullOrEmpty(u.adresse)) ? "" : u.adresse.Trim(),
                        code_postal = (String.IsNullOrEmpty(u.code_postal)) ? "" : u.code_postal.Trim(),
                        id_region = (u.id_region == null) ? 0 : u.id_region,
                        etat = (u.etat == null) ? false : u.etat,
                        connected = (u.connected == null) ? false : u.connected,
                    }).ToList().FirstOrDefault();
                    // FirstOrDefault yields null when the predicate matched nothing. The method
                    // then returns null, the same result as a failed query.
                    if (myInfo != null)
                    {
                        // Copies the projected values into a new client so the caller gets plain
                        // values with nulls already replaced.
                        info = new client
                        {
                            id = myInfo.id,
                            sexe = myInfo.sexe,
                            nom_prenom = myInfo.nom_prenom,
                            email = myInfo.email,
                            tel = myInfo.tel,
                            code_vip = myInfo.code_vip,
                            login = myInfo.login,
                            motPasse = myInfo.motPasse,
                            motPasseMd5 = myInfo.motPasseMd5,
                            adresse = myInfo.adresse,
                            code_postal = myInfo.code_postal,
                            id_region = myInfo.id_region,
                            etat = myInfo.etat,
                            connected = myInfo.connected,
                        };
                    }
                    else
                    {
                        info = null;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the query, such as a predicate that cannot be translated, is
                // swallowed and reported as null, just like "not found".
                info = null;
            }
            return info;
        }

        #endregion

        #region private horaire_prestation

        /// <summary>
        /// Returns the first schedule row matching the predicate, with null times replaced by
        /// TimeSpan.Zero and a null majoration by 0. Returns null on no match or on any exception.
        /// GetByExpression uses it to attach each reservation's horaires_prestation.
        /// </summary>
        private horaires_prestation GetHoraireByCondition(System.Linq.Expressions.Expression<Func<horaires_prestation, bool>> myWhere)
        {
            horaires_prestation horaire;
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // Only id, temps_debut, temps_fin and majoration are read. Other columns of
                    // horaires_prestation stay at their defaults in the returned object.
                    var myInfo = db.horaires_prestation.Where(myWhere).Select(u => new
                    {
                        id = u.id,
                        temps_debut = (u.temps_debut == null) ? TimeSpan.Zero : u.temps_debut,
                        temps_fin = (u.temps_fin == null) ? TimeSpan.Zero : u.temps_fin,
                        majoration = (u.majoration == null) ? 0 : u.majoration,
                    }).ToList().FirstOrDefault();
                    if (myInfo != null)
                    {
                        horaire = new horaires_prestation
                        {
                            id = myInfo.id,
                            temps_debut = myInfo.temps_debut,
                            temps_fin = myInfo.temps_fin,
                            majoration = myInfo.majoration,
                        };
                    }
                    else
                    {
                        horaire = null;
                    }
                }
            }
            catch (Exception)
            {
                horaire = null;
            }
            return horaire;
        }

        #endregion

        #region private etat_reservation

        /// <summary>
        /// Returns the first status row matching the predicate, with its etat text trimmed, or ""
        /// if the column is null or empty. Returns null on no match or error. GetByExpression calls
        /// it with the reservation's reservation_status_id.
        /// </summary>
        private etat_reservation GetEtatReservationByCondition(System.Linq.Expressions.Expression<Func<etat_reservation, bool>> myWhere)
        {
            etat_reservation etat;
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    var myInfo = db.etat_reservation.Where(myWhere).Select(u => new
                    {
                        id = u.id,
                        etat = (String.IsNullOrEmpty(u.etat)) ? "" : u.etat.Trim(),
                    }).ToList().FirstOrDefault();
                    if (myInfo != null)
                    {
                        etat = new etat_reservation
                        {
                            id = myInfo.id,
                            etat = myInfo.etat,
                        };
                    }
                    else
                    {
                        etat = null;
                    }
                }
            }
            catch (Exception)
            {
                etat = null;
            }
            return etat;
        }

        #endregion

        #region private commande_item

        /// <summary>
        /// Returns every order line matching the predicate, sorted by id ascending. A predicate
        /// that matches nothing gives an empty list. A query that throws gives null, which
        /// GetByExpression replaces with an empty list.
        /// </summary>
        private List<commande_item> GetCommandeLigneByExpression(System.Linq.Expressions.Expression<Func<commande_item, bool>> myWhere)
        {
            List<commande_item> liste;
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // duree and facture_id are unwrapped with .Value after the null check, while
                    // the other numeric columns keep their declared type. In every case a null
                    // column becomes 0 and is_confirmed becomes false.
                    var myInfo = db.commande_item.Where(myWhere).OrderBy(c => c.id).Select(u => new
                    {
                        id = u.id,
                        reservation_id = (u.reservation_id == null) ? 0 : u.reservation_id,
                        commande_id = (u.commande_id == null) ? 0 : u.commande_id,
                        title = (String.IsNullOrEmpty(u.title)) ? "" : u.title.Trim(),
                        duree = (u.duree == null) ? 0 : u.duree.Value,
                        quantite = (u.quantite == null) ? 0 : u.quantite,
                        item_id = (u.item_id == null) ? 0 : u.item_id,
                        item_uuid = (String.IsNullOrEmpty(u.item_uuid)) ? "" : u.item_uuid.Trim(),
                        item_index = (u.item_index == null) ? 0 : u.item_index,
                        facture_id = (u.facture_id == null) ? 0 : u.facture_id.Value,
                        is_confirmed = (u.is_confirmed == null) ? false : u.is_confirmed,
                    }).ToList();

                    if (myInfo != null)
                    {
                        liste = new List<commande_item>();
                        foreach (var u in myInfo)
                        {
                            commande_item valeur = new commande_item();

                            valeur.id = u.id;
                            valeur.reservation_id = u.reservation_id;
                            valeur.commande_id = u.commande_id;
                            valeur.title = u.title;
                            valeur.duree = u.duree;
                            valeur.quantite = u.quantite;
                            valeur.item_id = u.item_id;
                            valeur.item_uuid = u.item_uuid;
                            valeur.item_index = u.item_index;
                            valeur.facture_id = u.facture_id;
                            valeur.is_confirmed = u.is_confirmed;

                            liste.Add(valeur);
                        }
                    }
                    else
                    {
                        liste = null;
                    }
                }
            }
            catch (Exception)
            {
                liste = null;
            }

            return liste;
        }

        #endregion

        #region private reservation_item

        /// <summary>
        /// Returns every reservation line matching the predicate, sorted by id. A null
        /// date_prestation becomes DateTime(1001, 1, 1), and null prices, quantity,
        /// sexe_prestataire and heure_prestation become 0. An empty match gives an empty list. An
        /// exception gives null.
        /// </summary>
        private List<reservation_item> GetReservationLigneByExpression(System.Linq.Expressions.Expression<Func<reservation_item, bool>> myWhere)
        {
            List<reservation_item> liste;
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // prix_normal and prix_promo are unwrapped with .Value, so a missing price
                    // reaches the caller as 0, the same as a real zero price.
                    var myInfo = db.reservation_item.Where(myWhere).OrderBy(c => c.id).Select(u => new
                    {
                        id = u.id,
                        reservation_id = (u.reservation_id == null) ? 0 : u.reservation_id,
                        item_name = (String.IsNullOrEmpty(u.item_name)) ? "" : u.item_name.Trim(),
                        item_id = (u.item_id == null) ? 0 : u.item_id,
                        prix_normal = (u.prix_normal == null) ? 0 : u.prix_normal.Value,
                        prix_promo = (u.prix_promo == null) ? 0 : u.prix_promo.Value,
                        quantite = (u.quantite == null) ? 0 : u.quantite,
                        sexe_prestataire = (u.sexe_prestataire == null) ? 0 : u.sexe_prestataire,
                        date_prestation = (u.date_prestation == null) ? new DateTime(1001, 1, 1) : u.date_prestation,
                        heure_prestation = (u.heure_prestation == null) ? 0 : u.heure_prestation,
                        uuid = (String.IsNullOrEmpty(u.uuid)) ? "" : u.uuid.Trim(),
                    }).ToList();

                    if (myInfo != null)
                    {
                        liste = new List<reservation_item>();
                        foreach (var u in myInfo)
                        {
                            reservation_item valeur = new reservation_item();

                            valeur.id = u.id;
                            valeur.reservation_id = u.reservation_id;
                            valeur.item_id = u.item_id;
                            valeur.item_name = u.item_name;
                            valeur.prix_normal = u.prix_normal;
                            valeur.quantite = u.quantite;
                            valeur.prix_promo = u.prix_promo;
                            valeur.sexe_prestataire = u.sexe_prestataire;
                            valeur.date_prestation = u.date_prestation;
                            valeur.heure_prestation = u.heure_prestation;
                            valeur.uuid = u.uuid;

                            liste.Add(valeur);
                        }
                    }
                    else
                    {
                        liste = null;
                    }
                }
            }
            catch (Exception)
            {
                liste = null;
            }

            return liste;
        }

        #endregion

        #region private options_item

        /// <summary>
        /// Despite its name, it takes any predicate, not an id. It returns the lowest-id
        /// option_service that matches, or null on no match or error.
        /// GetReservationOptionItemByExpression calls it once for each option line that has a
        /// nonzero service_option_id.
        /// </summary>
        private option_service GetServiceOptionByID(System.Linq.Expressions.Expression<Func<option_service, bool>> myWhere)
        {
            option_service i;
            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // The OrderBy makes FirstOrDefault choose the lowest id when the predicate
                    // matches several rows. A null prix or prix_promo becomes 0 and a null etat
                    // becomes false.
                    var myInfo = db.option_service.Where(myWhere).OrderBy(c => c.id).Select(u => new
                    {
                        id = u.id,
                        titreFr = (String.IsNullOrEmpty(u.titreFr)) ? "" : u.titreFr.Trim(),
                        prix = (u.prix == null) ? 0 : u.prix,
                        prix_promo = (u.prix_promo == null) ? 0 : u.prix_promo,
                        etat = (u.etat == null) ? false : u.etat,
                        description = (String.IsNullOrEmpty(u.description)) ? "" : u.description.Trim(),
                        uuid = (String.IsNullOrEmpty(u.uuid)) ? "" : u.uuid.Trim(),
                    }).ToList().FirstOrDefault();

                    if (myInfo != null)
                    {
                        i = new option_service()
                        {
                            id = myInfo.id,
                            titreFr = myInfo.titreFr,
                            prix = myInfo.prix,
                            prix_promo = myInfo.prix_promo,
                            etat = myInfo.etat,
                            description = myInfo.description,
                            uuid = myInfo.uuid,
                        };
                    }
                    else
                    {
                        i = null;
                    }
                }
            }
            catch (Exception)
            {
                i = null;
            }

            return i;
        }

        #endregion

        /// <summary>
        /// Returns the option lines matching the predicate, sorted by id, each with its
        /// option_service attached. A null created_at or modified_at becomes DateTime(1001, 1, 1),
        /// and null counts and ids become 0. Any exception, including one from the per-line
        /// lookups, makes the whole result null.
        /// </summary>
        private List<reservation_option_item> GetReservationOptionItemByExpression(System.Linq.Expressions.Expression<Func<reservation_option_item, bool>> myWhere)
        {
            List<reservation_option_item> liste;

            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // The outer context stays open while the loop below runs GetServiceOptionByID.
                    // Each of those calls opens its own second context, so a reservation with 4
                    // option lines costs 1 + 4 queries here.
                    var myInfo = db.reservation_option_item.Where(myWhere).OrderBy(c => c.id).Select(u => new
                    {
                        id = u.id,
                        reservation_id = (u.reservation_id == null) ? 0 : u.reservation_id,
                        uuid = (String.IsNullOrEmpty(u.uuid)) ? "" : u.uuid.Trim(),
                        nbre_participants = (u.nbre_participants == null) ? 0 : u.nbre_participants,
                        service_option_id = (u.service_option_id == null) ? 0 : u.service_option_id,
                        created_at = (u.created_at == null) ? new DateTime(1001, 1, 1) : u.created_at,
                        modified_at = (u.modified_at == null) ? new DateTime(1001, 1, 1) : u.modified_at,
                    }).ToList();

                    if(myInfo != null)
                    {
                        liste = new List<reservation_option_item>();
                        foreach(var i in myInfo)
                        {
                            reservation_option_item r = new reservation_option_item();

                            r.id = i.id;
                            r.reservation_id = i.reservation_id;
                            r.uuid = i.uuid;
                            r.nbre_participants = i.nbre_participants;
                            r.created_at = i.created_at;
                            r.modified_at = i.modified_at;
                            r.service_option_id = i.service_option_id;

                            // A missing service_option_id has already become 0 in the projection.
                            // Testing for 0 therefore skips the lookup both for a null column and
                            // for a stored zero.
                            if(r.service_option_id != 0)
                            {
                                r.option_service = GetServiceOptionByID(c => c.id == r.service_option_id);

                                // The lookup returns null when the option service was not found or
                                // the query failed. An empty option_service is put in its place so
                                // code that reads r.option_service fields does not meet a null
                                // reference.
                                if(r.option_service == null)
                                {
                                    r.option_service = new option_service();
                                }
                            }
                            else
                            {
                                // Lines with no option service also get an empty placeholder.
                                // After this loop, every returned line has a non-null
                                // option_service.
                                r.option_service = new option_service();
                            }

                            liste.Add(r);
                        }
                    }
                    else
                    {
                        liste = null;
                    }
                }
            }
            catch(Exception ex)
            {
                liste = null;
            }

            return liste;
        }

        public List<reservation> GetByExpression(Expression<Func<reservation, bool>> myWhere)
        {
            List<reservation> liste;

            try
            {
                using (TorvoTroEF db = new TorvoTroEF())
                {
                    // id_prestataire and the three optional dates are unwrapped with .Value. Each
                    // null date becomes DateTime(1001, 1, 1), and each null id or amount becomes
                    // 0. sexe_prestataire falls back to msg001 rather than "". Because of these
                    // defaults, later checks on the id fields compare against 0.
                    var myInfo = db.reservation.Where(myWhere).OrderBy(c => c.id).Select(u => new
                    {
                        id = u.id,
                        id_client = (u.id_client == null) ? 0 : u.id_client,
                        id_prestataire = (u.id_prestataire == null) ? 0 : u.id_prestataire.Value,
                        service_id = (u.service_id == null) ? 0 : u.service_id,
                        horaire_reservation_id = (u.horaire_reservation_id == null) ? 0 : u.horaire_reservation_id,
                        address_id = (u.address_id == null) ? 0 : u.address_id,
                        reservation_status_id = (u.reservation_status_id == null) ? 0 : u.reservation_status_id,
                        nombre_personne = (u.nombre_personne == null) ? 0 : u.nombre_personne,
                        date_reservation = (u.date_reservation == null) ? new DateTime(1001,1,1) : u.date_reservation,
                        date_annulation = (u.date_annulation == null) ? new DateTime(1001, 1, 1) : u.date_annulation.Value,
                        date_modification = (u.date_modification == null) ? new DateTime(1001, 1, 1) : u.date_modification.Value,
                        date_insertion = (u.date_insertion == null) ? new DateTime(1001, 1, 1) : u.date_insertion.Value,
                        sexe_prestataire = (String.IsNullOrEmpty(u.sexe_prestataire)) ? msg001 : u.sexe_prestataire.Trim(),
                        montant = (u.montant == null) ? 0 : u.montant,
                        montant_reste = (u.montant_reste == null) ? 0 : u.montant_reste,
                        user_agent = (String.IsNullOrEmpty(u.user_agent)) ? "" : u.user_agent.Trim(),
                        uid = (String.IsNullOrEmpty(u.uid)) ? "" : u.uid.Trim(),
                    }).ToList();

                    // The list is created even when no reservation matches. A normal empty result
                    // is therefore an empty list, and null means an exception occurred.
                    liste = new List<reservation>();
                    foreach (var u in myInfo)
                    {
                        reservation valeur = new reservation
                        {
                            id = u.id,
                            nombre_personne = u.nombre_personne,
                            date_reservation = u.date_reservation,
                            date_annulation = u.date_annulation,
                            date_modification = u.date_modification,
                            date_insertion = u.date_insertion,
                            sexe_prestataire = u.sexe_prestataire,
                            montant = u.montant,
                            montant_reste = u.montant_reste,
                            id_client = u.id_client,
                            id_prestataire = u.id_prestataire,
                            service_id = u.service_id,
                            address_id = u.address_id,
                            horaire_reservation_id = u.horaire_reservation_id,
                            reservation_status_id = u.reservation_status_id,
                            user_agent = u.user_agent,
                            uid = u.uid,
                        };

                        // address_id was turned into 0 when null, so this test is true only for a
                        // nonzero id. A reservation with no address gets no lookup and no
                        // placeholder adresse. A nonzero id with no matching address gets an empty
                        // adresse.
                        if(valeur.address_id != 0 || valeur.address_id == null)
                        {
                            valeur.adresse = AdresseManager.Instance.GetAdresseByCondition(x => x.id == valeur.address_id);

                            if(valeur.adresse == null)
                            {
                                valeur.adresse = new adresse();
                            }
                        }

                        // Same rule as the address: the schedule is looked up only for a nonzero
                        // horaire_reservation_id. The placeholder is attached only when that
                        // lookup yields null.
                        if(valeur.horaire_reservation_id != 0 || valeur.horaire_reservation_id == null)
                        {
                            valeur.horaires_prestation = GetHoraireByCondition(x => x.id == valeur.horaire_reservation_id);

                            if(valeur.horaires_prestation == null)
                            {
                                valeur.horaires_prestation = new horaires_prestation();
                            }
                        }

                        // The service is read through ServiceManager, only when service_id is
                        // nonzero. An empty service stands in if that call yields null.
                        if(valeur.service_id != 0 || valeur.service_id == null)
                        {
                            valeur.service = ServiceManager.Instance.GetServiceByID(x => x.id == valeur.service_id);

                            if(valeur.service == null)
                            {
                                valeur.service = new service();
                            }
                        }

                        // Order lines are matched on reservation_id equal to this reservation's
                        // id. A failed query is turned into an empty list, so callers can always
                        // enumerate commande_item.
                        valeur.commande_item = GetCommandeLigneByExpression(x => x.reservation_id == valeur.id);

                        if(valeur.commande_item == null)
                        {
                            valeur.commande_item = new List<commande_item>();
                        }

                        // Unlike address, schedule and service, the status lookup runs even when
                        // reservation_status_id is 0. A reservation always leaves with a non-null
                        // etat_reservation, empty if no status row matched.
                        valeur.etat_reservation = GetEtatReservationByCondition(x => x.id == valeur.reservation_status_id);

                        if(valeur.etat_reservation == null)
                        {
                            valeur.etat_reservation = new etat_reservation();
                        }

                        // Reservation lines are loaded the same way as order lines. A null result
                        // from a failed query becomes an empty list.
                        valeur.reservation_item = GetReservationLigneByExpression(x => x.reservation_id == valeur.id);

                        if(valeur.reservation_item == null)
                        {
                            valeur.reservation_item = new List<reservation_item>();
                        }

                        // Each option line triggers a further option_service query inside the
                        // helper. A failure anywhere in that helper shows up here only as an empty
                        // list.
                        valeur.reservation_option_item = GetReservationOptionItemByExpression(x => x.reservation_id == valeur.id);

                        if(valeur.reservation_option_item == null)
                        {
                            valeur.reservation_option_item = new List<reservation_option_item>();
                        }

                        liste.Add(valeur);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised by the main query or by the AdresseManager and ServiceManager
                // calls land here. They discard every reservation already built and return null
                // rather than a partial list.
                liste = null;
            }

            return liste;
        }
    }
}
