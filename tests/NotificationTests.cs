/*
 * Drives the notification routes through Api against fixture rows from Db. The routes cover
 * listing a provider's notifications, listing pending ones by answer, adding, updating, and
 * sending a push message. Tests mark their services with a random tag and pick out their own rows
 * by the ids they inserted. Status codes, bodies and the stored columns are all checked, the
 * columns read back with MySQL CONCAT_WS queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using TorvoTro.Models;
using Xunit;

namespace TorvoTro.Tests
{
    public class NotificationTests
    {
        private readonly string tag = Db.Tag();

        /// <summary>
        /// reponse defaults to 0. The ints are pasted into the SQL, so the reservation and provider
        /// need not exist.
        /// </summary>
        private static int Notification(int reservation, int prestataire, int reponse = 0)
        {
            return Db.Insert("INSERT INTO notification (id_reservation, id_prestataire, reponse) VALUES (" + reservation + ", " + prestataire + ", " + reponse + ")");
        }

        [Fact]
        public void Pending_with_a_negative_flag_answers_null()
        {
            // A negative flag must give 200 with a body that is literally the JSON null.
            var response = Api.Send(HttpMethod.Get, "api/notification/pending/1/-1");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("null", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void All_lists_the_notifications_whose_reservation_was_given_to_the_provider()
        {
            var prestataire = Db.Prestataire("INDIFFERENT", "FEMME");
            var service = Db.Service(tag);
            var reservation = Db.Reservation(service, prestataire.ToString());
            // The item's heure_prestation of 14 lets the test check that items are loaded through
            // the reservation.
            Db.Insert("INSERT INTO reservation_item (reservation_id, item_name, quantite, heure_prestation) VALUES (" + reservation + ", 'Vitres', 2, 14)");
            var given = Notification(reservation, prestataire);
            // Both extra notifications name the same provider but fail the reservation rule: one
            // reservation belongs to another provider id, the other has none. Neither must be
            // listed.
            Notification(Db.Reservation(service, (prestataire + 1000000).ToString()), prestataire);
            Notification(Db.Reservation(service, "NULL"), prestataire);

            var found = Api.Get<List<notification>>("api/notification/all/" + prestataire);

            Assert.Equal(new[] { given }, found.Select(n => n.id));
            Assert.Equal(tag, found[0].reservation.service.titreFr);
            Assert.Equal(14, found[0].reservation.reservation_item.Single().heure_prestation);
        }

        [Fact]
        public void Pending_lists_the_notifications_with_that_answer_whose_reservation_has_no_provider()
        {
            var prestataire = Db.Prestataire("INDIFFERENT", "FEMME");
            var service = Db.Service(tag);
            var free = Db.Reservation(service, "NULL");
            var pending = Notification(free, prestataire);
            // The same free reservation also has a notification with reponse 1, which the flag 0
            // must exclude.
            Notification(free, prestataire, 1);
            // Reservations that already have a provider are not pending, even when reponse
            // matches.
            Notification(Db.Reservation(service, prestataire.ToString()), prestataire);

            var found = Api.Get<List<notification>>("api/notification/pending/" + prestataire + "/0");

            Assert.Equal(new[] { pending }, found.Select(n => n.id));
            Assert.Equal(free, found[0].reservation.id);
        }

        [Fact]
        public void Add_stores_an_unanswered_notification_of_today()
        {
            // reponse 3 is sent but 0 is expected in the row, together with today's date for
            // date_creation.
            var response = Api.Send(HttpMethod.Post, "api/notification/add", new { id_prestataire = 7, id_reservation = 9, reponse = 3 });

            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            var added = Api.Read<notification>(response);
            Assert.True(added.id > 0);
            // CONCAT_WS joins the four columns with spaces, so the whole stored row is compared as
            // one string, such as "7 9 0 " followed by the date.
            Assert.Equal("7 9 0 " + DateTime.Today.ToString("yyyy-MM-dd"), Db.Scalar(
                "SELECT CONCAT_WS(' ', id_prestataire, id_reservation, reponse, DATE(date_creation)) FROM notification WHERE id = " + added.id));
        }

        [Fact]
        public void Add_without_provider_or_reservation_answers_400()
        {
            // id_prestataire 0 counts as missing, and the second request leaves id_reservation out
            // entirely.
            var noProvider = Api.Send(HttpMethod.Post, "api/notification/add", new { id_prestataire = 0, id_reservation = 9 });
            var noReservation = Api.Send(HttpMethod.Post, "api/notification/add", new { id_prestataire = 7 });

            Assert.Equal(HttpStatusCode.BadRequest, noProvider.StatusCode);
            // The error text is read as a JSON string body.
            Assert.Equal("Impossible d'enregistrer cette notification!...", Api.Read<string>(noProvider));
            Assert.Equal(HttpStatusCode.BadRequest, noReservation.StatusCode);
        }

        [Fact]
        public void Update_sets_provider_and_answer_and_stores_null_for_provider_0()
        {
            // Reservation 5 and provider 7 need not exist, since only this row is read back.
            var id = Notification(5, 7);

            var taken = Api.Send(HttpMethod.Put, "api/notification/update/" + id, new { id_prestataire = 8, reponse = 1 });
            Assert.Equal(HttpStatusCode.OK, taken.StatusCode);
            Assert.Equal("8 1", Db.Scalar("SELECT CONCAT_WS(' ', id_prestataire, reponse) FROM notification WHERE id = " + id));

            Api.Send(HttpMethod.Put, "api/notification/update/" + id, new { id_prestataire = 0, reponse = 2 });
            // CONCAT_WS skips NULL arguments, so without IFNULL a NULL provider would yield just
            // "2".
            Assert.Equal("NULL 2", Db.Scalar("SELECT CONCAT_WS(' ', IFNULL(id_prestataire, 'NULL'), reponse) FROM notification WHERE id = " + id));
        }

        [Fact]
        public void Update_of_an_unknown_notification_answers_404()
        {
            // Auto-increment ids are positive, so -5 never matches a row.
            var response = Api.Send(HttpMethod.Put, "api/notification/update/-5", new { id_prestataire = 8, reponse = 1 });

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("Notification inexistante!...", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void SendNotification_notifies_the_providers_whose_sex_rules_match_and_answers_FCMs_reply()
        {
            // The client is a man, and the reservation asks for a woman provider.
            var client = Db.Insert("INSERT INTO user (sexe, created_at, updated_at, is_verified, is_active, compteur, send_at) VALUES ('HOMME', NOW(), NOW(), 1, 1, 0, NOW())");
            var service = Db.Service(tag);
            var any = Db.Prestataire("INDIFFERENT", "FEMME");
            var womenOnly = Db.Prestataire("FEMME", "FEMME");
            // Leading spaces and mixed case are used here, so the sex comparison must trim and
            // ignore case. This provider accepts men and is a woman, so it matches.
            var men = Db.Prestataire(" homme", "Femme");
            Db.Insert("INSERT INTO prestataire_service (id_prestataire, id_service) VALUES (" + any + ", " + service + "), (" + womenOnly + ", " + service + "), (" + men + ", " + service + ")");
            var reservation = Db.Reservation(service, "NULL");

            // The expected body is FCM's answer for an accepted message, which carries a
            // message_id.
            var response = Api.Send(HttpMethod.Post, "api/sendnotification", new { id = reservation, id_client = client, service_id = service, sexe_prestataire = "FEMME" });

            Assert.Contains("\"message_id\":", Api.Read<string>(response));
            // womenOnly accepts only women clients, so only any and men get notifications.
            // GROUP_CONCAT sorted by id gives "any,men", since any was inserted first.
            Assert.Equal(any + "," + men, Db.Scalar("SELECT GROUP_CONCAT(id_prestataire ORDER BY id_prestataire) FROM notification WHERE id_reservation = " + reservation));
        }
    }
}
