/*
 * Entity for an application record holding contact details and free-text fields, with no links to
 * other entities.
 */
using System;

namespace TorvoTro.Models
{
    public class candidature
    {
        public int id { get; set; }
        public string nom { get; set; }
        public string prenom { get; set; }
        public string email { get; set; }
        public string adresse { get; set; }
        public string activite { get; set; }
        public string formation { get; set; }
        public string experience { get; set; }
        public string domicile { get; set; }
        public string zone_deplacement { get; set; }
        /// <summary>
        /// This parrainage is a free-text column, not a link to the parrainage entity.
        /// </summary>
        public string parrainage { get; set; }
        public bool lu { get; set; }
        public System.DateTime date_insertion { get; set; }
    }
}
