/*
 * Shared plumbing for the tests. Api sends requests through an in-memory HttpServer configured by
 * the program's WebApiConfig.Register, so routing, model binding and JSON formatting run without a
 * listening socket. Db writes fixture rows straight to MySQL, using the provider part of the
 * TorvoTroEF entity connection string. Tests insert rows with Db and then read them back through
 * Api or the managers.
 */
using System;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.Net.Http;
using System.Web.Http;
using MySql.Data.MySqlClient;
using TorvoTro;

namespace TorvoTro.Tests
{
    // Requests through the program's own routes, binding and serialization, in memory.
    internal static class Api
    {
        /// <summary>
        /// A single client built by the static initializer serves every test and every request.
        /// </summary>
        private static readonly HttpClient client = Create();

        private static HttpClient Create()
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            return new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/") };
        }

        public static HttpResponseMessage Send(HttpMethod method, string path, object body = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (body != null)
            {
                // The body is serialized as JSON by its runtime type, which lets tests pass
                // anonymous objects.
                request.Content = new ObjectContent(body.GetType(), body, new System.Net.Http.Formatting.JsonMediaTypeFormatter());
            }
            // Result blocks until the in-memory server answers, so the tests stay synchronous.
            return client.SendAsync(request).Result;
        }

        public static T Get<T>(string path)
        {
            return Read<T>(Send(HttpMethod.Get, path));
        }

        public static T Read<T>(HttpResponseMessage response)
        {
            return response.Content.ReadAsAsync<T>().Result;
        }
    }

    // Rows each test inserts itself, in the database that Web.config names.
    internal static class Db
    {
        /// <summary>
        /// EntityConnectionStringBuilder strips the EF metadata part and leaves the plain MySQL
        /// connection string.
        /// </summary>
        private static readonly string connectionString = new EntityConnectionStringBuilder(
            ConfigurationManager.ConnectionStrings["TorvoTroEF"].ConnectionString).ProviderConnectionString;

        public static int Insert(string sql)
        {
            // Both statements run on one connection, which LAST_INSERT_ID requires, and the scalar
            // is read from the SELECT's result; it arrives as an unsigned integer and is converted
            // to int.
            return Convert.ToInt32(Scalar(sql + "; SELECT LAST_INSERT_ID()"));
        }

        public static object Scalar(string sql)
        {
            // Each call opens its own connection and disposes it afterwards, so consecutive calls
            // share no session state.
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static int Service(string title, string categorie = "NULL")
        {
            // title is pasted into both titreFr and uuid, which lets a test find its services by
            // uuid == tag. categorie is raw SQL (NULL by default), and price 25.5, etat 1 and
            // isVip 0 are fixed.
            return Insert("INSERT INTO service (titreFr, uuid, categorie_id, date_insertion, etat, prix, isVip) VALUES ('" + title + "', '" + title + "', " + categorie + ", '2026-01-02 03:04:05', 1, 25.5, 0)");
        }

        public static int Prestataire(string sexeClient, string sexePrestataire, string adresse = "NULL")
        {
            // adresse is raw SQL (NULL by default). The sex values are quoted as given, so tests
            // can pass padded or mixed-case text.
            return Insert("INSERT INTO prestataire (id_fournisseur, publication, email_notification, sexe_client, sexe_prestataire, id_adresse) VALUES (0, 1, 0, '" + sexeClient + "', '" + sexePrestataire + "', " + adresse + ")");
        }

        public static int Reservation(int service, string prestataire)
        {
            // prestataire is raw SQL, so "NULL" leaves the reservation unassigned. The client 1
            // and the requested sex FEMME are fixed.
            return Insert("INSERT INTO reservation (date_reservation, id_client, id_prestataire, sexe_prestataire, service_id) VALUES ('2026-12-20 09:00:00', 1, " + prestataire + ", 'FEMME', " + service + ")");
        }
    }
}
