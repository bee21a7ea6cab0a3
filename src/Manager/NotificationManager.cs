/*
 * Reads notification rows through Entity Framework and returns each one with its reservation
 * attached, filtered by that reservation's id_prestataire. Callers get the shared Instance and
 * pass a predicate, which runs inside the database query. Both query methods then replace nullable
 * columns with defaults, look up each reservation through ReservationManager.Instance, and keep
 * only the rows that pass their check. GetByExpression keeps rows whose reservation names the same
 * id_prestataire as the notification, and GetByExpressionPending keeps rows whose reservation has
 * id_prestataire 0. Any exception yields null instead of a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TorvoTro.Models;

namespace TorvoTro.Manager
{
    /// <summary>
    /// Inherits the notification entity's members, yet the query methods return plain notification
    /// objects that they build themselves, not instances of this class.
    /// </summary>
    public class NotificationManager : notification
    {
        /// <summary>
        /// Each query method declares a local context with this same name in its using block, so
        /// those queries run on the local one, not on this field.
        /// </summary>
        private TorvoTroEF db = new TorvoTroEF();

        #region SINGLETON

        private static NotificationManager _instance;
        private static readonly object _instanceLock = new object();
        /// <summary>
        /// Instanciate the object Singleton
        /// </summary>
        public static NotificationManager Instance
        {
            get
            {
                // Taking the lock on every read makes the null check and the creation atomic, so
                // concurrent first callers all receive the same instance.
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new NotificationManager();
                    }
                    return _instance;
                }
            }
        }

        #endregion SINGLETON

        /// <summary>
        /// Return all notifications based on the given expression
        /// </summary>
        public List<notification> GetByExpression(
            System.Linq.Expressions.Expression<Func<notification, bool>> myWhere)
        {
            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    List<notification> notifications;
                    // The predicate is applied before ordering, so it runs in the database and
                    // rows come back ascending by id. Null reservation and prestataire ids become
                    // 0, a null date becomes a fixed DateTime and a null reponse becomes 0, so the
                    // copies below never hold null.
                    var allNotifications = (from u in db.notification.Where(myWhere).OrderBy(c => c.id)
                                                                 select new
                                                                 {
                                                                     id = u.id,
                                                                     id_reservation = u.id_reservation == null ? 0 : u.id_reservation,
                                                                     id_prestataire = u.id_prestataire == null ? 0 : u.id_prestataire,
                                                                     date_creation = u.date_creation == null ? new DateTime(1001, 1, 1) : u.date_creation,
                                                                     reponse = u.reponse == null ? 0 : u.reponse.Value,
                                                                 }).ToList();
                    if (allNotifications != null)
                    {
                        notifications = new List<notification>();
                        foreach (var dbnotif in allNotifications)
                        {
                            notification notif = new notification();
                            notif.id = dbnotif.id;
                            notif.id_prestataire = dbnotif.id_prestataire;
                            notif.id_reservation = dbnotif.id_reservation;
                            notif.date_creation = dbnotif.date_creation;
                            notif.reponse = dbnotif.reponse;
                            //Foreign Key
                            if (notif.id_reservation != 0)
                            {
                                // Makes one reservation lookup per row; the lambda captures notif,
                                // so each lookup uses that row's own reservation id.
                                notif.reservation = ReservationManager.Instance.GetByExpression(c => c.id == notif.id_reservation).FirstOrDefault();
                                if (notif.reservation == null)
                                {
                                    // A missing reservation is replaced by an empty object, but
                                    // the notification is still not added to the result.
                                    notif.reservation = new reservation();
                                }
                                else
                                {
                                    // A row is kept only when both sides name the same
                                    // prestataire: notification id_prestataire 3 with reservation
                                    // id_prestataire 3 is kept, and 3 against 7 is dropped.
                                    if (notif.reservation.id_prestataire == notif.id_prestataire)
                                    {
                                        notifications.Add(notif);
                                    }
                                }
                            }
                        }
                        // Callers get an empty list when nothing matches or passes the reservation
                        // check, and null only when the query or a lookup throws.
                        return notifications;
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
                finally
                {
                    if (db != null)
                        db.Dispose();
                }
            }


        }


        /// <summary>
        /// Return all onholding notifications based on the given expression
        /// </summary>
        public List<notification> GetByExpressionPending(
            System.Linq.Expressions.Expression<Func<notification, bool>> myWhere)
        {
            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    List<notification> notifications;
                    // Uses the same projection as GetByExpression, so the same null-to-default
                    // rules hold here.
                    var allNotifications = (from u in db.notification.Where(myWhere).OrderBy(c => c.id)
                                                                 select new
                                                                 {
                                                                     id = u.id,
                                                                     id_reservation = u.id_reservation == null ? 0 : u.id_reservation,
                                                                     id_prestataire = u.id_prestataire == null ? 0 : u.id_prestataire,
                                                                     date_creation = u.date_creation == null ? new DateTime(1001, 1, 1) : u.date_creation,
                                                                    reponse = u.reponse == null ? 0: u.reponse.Value,
                                                                 }).ToList();
                    if (allNotifications != null)
                    {
                        notifications = new List<notification>();
                        foreach (var dbnotif in allNotifications)
                        {
                            notification notif = new notification();
                            notif.id = dbnotif.id;
                            notif.id_prestataire = dbnotif.id_prestataire;
                            notif.id_reservation = dbnotif.id_reservation;
                            notif.date_creation = dbnotif.date_creation;
                            notif.reponse = dbnotif.reponse;
                            //Foreign Key
                            if (notif.id_reservation != 0)
                            {
                                notif.reservation = ReservationManager.Instance.GetByExpression(c => c.id == notif.id_reservation).FirstOrDefault();
                                if (notif.reservation == null)
                                {
                                    notif.reservation = new reservation();
                                }
                                else
                                {
                                    // The notification's own id_prestataire is not compared here.
                                    // A row is kept when its reservation has id_prestataire 0, so
                                    // reservation 12 with id_prestataire 0 is kept whatever
                                    // prestataire the notification names.
                                    if (notif.reservation.id_prestataire == 0)
                                    {
                                        notifications.Add(notif);
                                    }
                                }
                            }
                        }
                        return notifications;
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
                finally
                {
                    if (db != null)
                        db.Dispose();
                }
            }


        }

    }
}
