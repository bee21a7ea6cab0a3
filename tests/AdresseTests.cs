/*
 * Exercises the address read routes against the real database. Each test inserts its own rows with
 * Db.Insert, marking them with a fresh random tag so that rows left by other tests or earlier runs
 * do not match. It then calls the route in memory through Api.Get. It checks that only its own ids
 * come back, with text trimmed and matched without regard to case, and with empty fields given as
 * "-" or "".
 */
using System.Collections.Generic;
using System.Linq;
using TorvoTro.Models;
using Xunit;

namespace TorvoTro.Tests
{
    public class AdresseTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own 10-character
        /// lowercase hex tag.
        /// </summary>
        private readonly string tag = Db.Tag();

        /// <summary>
        /// Every argument is a raw SQL fragment pasted into VALUES, so callers pass quoted strings
        /// such as "'Plateau'" or the bare word NULL. code_postal is always NULL and indication
        /// always '', and the new row's id comes back from LAST_INSERT_ID.
        /// </summary>
        private int Add(string name, string localite, string ville, string text, string pays, string longitude, string latitude)
        {
            return Db.Insert("INSERT INTO adresse (name, code_postal, localite, ville, text, pays, longitude, latitude, indication) VALUES ("
                + string.Join(", ", new[] { name, "NULL", localite, ville, text, pays, longitude, latitude, "''" }) + ")");
        }

        [Fact]
        public void All_lists_addresses_by_name_with_a_dash_for_empty_fields()
        {
            var b = Add("'B" + tag + "'", "'Plateau'", "'Abidjan'", "'Rue 12'", "'CI'", "'-4.02'", "'5.32'");
            // a has a padded name, and each of its text fields is either NULL or '', so the test
            // shows that both kinds of empty come back the same way.
            var a = Add("'  A" + tag + " '", "NULL", "''", "NULL", "''", "NULL", "''");

            // The route also returns rows from other tests, so only the two ids inserted here are
            // kept.
            var ours = Api.Get<List<adresse>>("api/adresse/all").Where(x => x.id == a || x.id == b).ToList();

            // a is expected first although it was inserted after b and so has the larger id, which
            // means the order follows name, not id.
            Assert.Equal(new[] { a, b }, ours.Select(x => x.id));
            Assert.Equal("A" + tag, ours[0].name);
            // The same "-" is expected whether the column held NULL or '', and indication is ''
            // for every row Add makes.
            Assert.Equal(new[] { "-", "-", "-", "-", "-", "-", "-" }, new[] { ours[0].localite, ours[0].ville, ours[0].text, ours[0].pays, ours[0].longitude, ours[0].latitude, ours[0].indication });
            // code_postal is always inserted as NULL, and 0 is expected back.
            Assert.Equal(0, ours[0].code_postal);
            Assert.Equal("Plateau", ours[1].localite);
        }

        [Fact]
        public void Id_answers_one_address_with_empty_strings_for_empty_fields()
        {
            var id = Add("' Maison" + tag + " '", "NULL", "'Abidjan'", "''", "NULL", "NULL", "NULL");

            var found = Api.Get<adresse>("api/adresse/id/" + id);

            Assert.Equal("Maison" + tag, found.name);
            Assert.Equal("Abidjan", found.ville);
            // For the same kinds of empty value (localite and pays NULL, text ''), this route is
            // expected to give "" rather than the "-" of the all route.
            Assert.Equal(new[] { "", "", "", "", "" }, new[] { found.localite, found.text, found.pays, found.latitude, found.indication });
        }

        [Fact]
        public void Geolocalisation_matches_longitude_and_latitude_together()
        {
            var id = Add("'x'", "NULL", "NULL", "NULL", "NULL", "'lo" + tag + "'", "'la" + tag + "'");
            // The second row has the same longitude but a different latitude, so a match on
            // longitude alone would return both rows.
            Add("'y'", "NULL", "NULL", "NULL", "NULL", "'lo" + tag + "'", "'other'");

            var found = Api.Get<List<adresse>>("api/adresse/geolocalisation/lo" + tag + "/la" + tag);

            Assert.Equal(new[] { id }, found.Select(x => x.id));
        }

        [Fact]
        public void Localite_matches_the_locality_ignoring_case_and_surrounding_spaces()
        {
            var id = Add("'x'", "' Plateau" + tag + " '", "NULL", "NULL", "NULL", "NULL", "NULL");

            // %20 is an encoded space. Guid hex is lowercase, so ToUpper makes the query differ in
            // case as well as in the spaces around it.
            var found = Api.Get<List<adresse>>("api/adresse/localite/%20PLATEAU" + tag.ToUpper() + "%20");

            Assert.Equal(new[] { id }, found.Select(x => x.id));
            Assert.Equal("Plateau" + tag, found[0].localite);
        }

        [Fact]
        public void Ville_matches_the_town_ignoring_case_and_surrounding_spaces()
        {
            var id = Add("'x'", "NULL", "'Dakar" + tag + "  '", "NULL", "NULL", "NULL", "NULL");

            // Only a leading space is sent, while the stored town has two trailing spaces, so both
            // sides must be trimmed to match.
            var found = Api.Get<List<adresse>>("api/adresse/ville/%20dakar" + tag.ToUpper());

            Assert.Equal(new[] { id }, found.Select(x => x.id));
        }

        [Fact]
        public void Pays_matches_the_country_ignoring_case()
        {
            var id = Add("'x'", "NULL", "NULL", "NULL", "'Senegal" + tag + "'", "NULL", "NULL");

            var found = Api.Get<List<adresse>>("api/adresse/pays/SENEGAL" + tag.ToUpper());

            Assert.Equal(new[] { id }, found.Select(x => x.id));
        }

        [Fact]
        public void Adresse_finds_the_text_containing_the_words_ignoring_case()
        {
            var id = Add("'x'", "NULL", "NULL", "'Rue des Jardins" + tag + " 12'", "NULL", "NULL", "NULL");
            Add("'y'", "NULL", "NULL", "'Avenue" + tag + "'", "NULL", "NULL", "NULL");

            // The single word sits in the middle of the stored text, so the match is on
            // containment, not on equality or prefix.
            var found = Api.Get<List<adresse>>("api/adresse/adresse/JARDINS" + tag.ToUpper());

            Assert.Equal(new[] { id }, found.Select(x => x.id));
        }
    }
}
