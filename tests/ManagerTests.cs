/*
 * Calls the manager singletons directly with LINQ predicates on rows inserted through Db. The
 * tests check that related entities (categorie, adresse, linked services) are loaded. They check
 * that text comes back trimmed and that unset text becomes "-" or "". A missing row is expected to
 * give null for a service and an empty user with id 0. Concurrent calls to one manager are
 * expected to each get complete results.
 */
using System.Linq;
using System.Threading.Tasks;
using TorvoTro.Manager;
using Xunit;

namespace TorvoTro.Tests
{
    public class ManagerTests
    {
        private readonly string tag = Db.Tag();

        [Fact]
        public void GetServiceByID_loads_the_service_with_its_categorie()
        {
            // The title is padded with spaces so that the categorie's trimming can be checked.
            var categorie = Db.Insert("INSERT INTO categorie (titreFr, publication) VALUES (' Menage" + tag + " ', 1)");
            // Db.Service takes its categorie as raw SQL, so the id is passed as text.
            var id = Db.Service(tag, categorie.ToString());

            var service = ServiceManager.Instance.GetServiceByID(s => s.id == id);

            Assert.Equal(tag, service.titreFr);
            // labelFr, prix_promo and promotion_id are never inserted, and "" and 0 are expected
            // for them rather than null.
            Assert.Equal("", service.labelFr);
            Assert.Equal(25.5, service.prix);
            Assert.Equal(0, service.prix_promo);
            Assert.Equal(0, service.promotion_id);
            Assert.True(service.etat);
            Assert.Equal("Menage" + tag, service.categorie.titreFr);
            Assert.True(service.categorie.publication);
            // An id that can't exist must give null rather than throw.
            Assert.Null(ServiceManager.Instance.GetServiceByID(s => s.id == -1));
        }

        [Fact]
        public void GetServiceByCondition_lists_services_and_leaves_categorie_out_when_there_is_none()
        {
            var categorie = Db.Insert("INSERT INTO categorie (titreFr, publication) VALUES ('Jardin', 0)");
            var with = Db.Service(tag, categorie.ToString());
            var without = Db.Service(tag);

            // Both services carry uuid = tag, so this predicate selects exactly the two rows made
            // here.
            var services = ServiceManager.Instance.GetServiceByCondition(s => s.uuid == tag);

            // The ids are sorted before comparing because the method's order is not part of what
            // is tested.
            Assert.Equal(new[] { with, without }, services.Select(s => s.id).OrderBy(i => i));
            Assert.Equal(categorie, services.Single(s => s.id == with).categorie.id);
            // A service whose categorie_id is NULL must come back with a null categorie.
            Assert.Null(services.Single(s => s.id == without).categorie);
        }

        [Fact]
        public void Prestataire_GetByExpression_loads_address_and_services_with_dashes_for_empty_fields()
        {
            var adresse = Db.Insert("INSERT INTO adresse (name) VALUES ('Atelier" + tag + "')");
            var id = Db.Prestataire("INDIFFERENT", " FEMME ", adresse.ToString());
            // Db.Prestataire does not set experience, so it is written afterwards. Scalar runs the
            // UPDATE and its null result is ignored.
            Db.Scalar("UPDATE prestataire SET experience = ' 5 ans ' WHERE id = " + id);
            var service = Db.Service(tag);
            Db.Insert("INSERT INTO prestataire_service (id_prestataire, id_service) VALUES (" + id + ", " + service + ")");

            var prestataire = PrestataireManager.Instance.GetByExpression(p => p.id == id).Single();

            // nom_prenom is never set, and "-" is expected in its place.
            Assert.Equal("-", prestataire.nom_prenom);
            Assert.Equal("FEMME", prestataire.sexe_prestataire);
            Assert.Equal("5 ans", prestataire.experience);
            Assert.Equal("Atelier" + tag, prestataire.adresse1.name);
            Assert.Equal(tag, prestataire.prestataire_service.Single().service.titreFr);
        }

        [Fact]
        public void GetPrestataireByService_lists_the_providers_of_a_service()
        {
            var service = Db.Service(tag);
            var first = Db.Prestataire("INDIFFERENT", "FEMME");
            var second = Db.Prestataire("FEMME", "HOMME");
            // A single INSERT with two value rows links both providers to the service.
            Db.Insert("INSERT INTO prestataire_service (id_prestataire, id_service) VALUES (" + first + ", " + service + "), (" + second + ", " + service + ")");

            // The predicate filters link rows, and the providers on those links are what come
            // back.
            var prestataires = PrestataireManager.Instance.GetPrestataireByService(ps => ps.id_service == service);

            Assert.Equal(new[] { first, second }, prestataires.Select(p => p.id).OrderBy(i => i));
        }

        [Fact]
        public void Both_managers_list_a_providers_links_with_their_services()
        {
            var id = Db.Prestataire("INDIFFERENT", "FEMME");
            var service = Db.Service(tag);
            var link = Db.Insert("INSERT INTO prestataire_service (id_prestataire, id_service) VALUES (" + id + ", " + service + ")");

            // The same query runs through both managers, and each must give the link's id with its
            // service loaded.
            var fromPrestataire = PrestataireManager.Instance.GetPrestataireServiceByExpression(ps => ps.id_prestataire == id).Single();
            var fromLink = PrestataireServiceManager.Instance.GetPrestataireServiceByExpression(ps => ps.id_prestataire == id).Single();

            Assert.Equal(link, fromPrestataire.id);
            Assert.Equal(tag, fromPrestataire.service.titreFr);
            Assert.Equal(link, fromLink.id);
            Assert.Equal(tag, fromLink.service.titreFr);
        }

        [Fact]
        public void PrestataireServiceManager_answers_requests_made_at_the_same_time()
        {
            var id = Db.Prestataire("INDIFFERENT", "FEMME");
            Db.Insert("INSERT INTO prestataire_service (id_prestataire, id_service) VALUES (" + id + ", " + Db.Service(tag) + ")");

            // 8 tasks each make 20 calls, so 160 queries hit the same singleton while others are
            // in flight.
            var requests = Enumerable.Range(0, 8).Select(_ => Task.Run(() => Enumerable.Range(0, 20)
                .Select(i => PrestataireServiceManager.Instance.GetPrestataireServiceByExpression(ps => ps.id_prestataire == id)).ToList())).ToArray();

            // Result waits for each task and rethrows, wrapped, any exception a call raised. Every
            // one of the 160 answers must hold exactly the one link with its service.
            Assert.All(requests.SelectMany(r => r.Result), links => Assert.Equal(tag, links.Single().service.titreFr));
        }

        [Fact]
        public void UserManager_GetByExpression_answers_the_user_with_dashes_for_empty_fields()
        {
            // The email is padded and username is left out, so trimming and the "-" for empty text
            // can be checked.
            var id = Db.Insert("INSERT INTO user (email, sexe, created_at, updated_at, is_verified, is_active, compteur, send_at, api_token) VALUES (' kofi" + tag + " ', 'HOMME', NOW(), NOW(), 1, 0, 3, NOW(), 'jeton" + tag + "')");

            var user = UserManager.Instance.GetByExpression(u => u.id == id);

            Assert.Equal("kofi" + tag, user.email);
            Assert.Equal("-", user.username);
            Assert.Equal("HOMME", user.sexe);
            Assert.True(user.is_verified);
            Assert.Equal(3, user.compteur);
            Assert.Equal("jeton" + tag, user.api_token);
            // An unknown id is expected to give a user object with id 0, not null.
            Assert.Equal(0, UserManager.Instance.GetByExpression(u => u.id == -1).id);
        }
    }
}
