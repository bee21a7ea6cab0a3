/*
 * Entity for a client account with contact, login and region fields. It has no navigation
 * properties, so id_region and code_vip are plain ints that need separate lookups.
 */
using System;

namespace TorvoTro.Models
{
    public class client
    {
        public int id { get; set; }
        public int sexe { get; set; }
        public string nom_prenom { get; set; }
        public string email { get; set; }
        public string tel { get; set; }
        public int code_vip { get; set; }
        public string login { get; set; }
        public string motPasse { get; set; }
        public string motPasseMd5 { get; set; }
        public string adresse { get; set; }
        public string code_postal { get; set; }
        public int id_region { get; set; }
        public System.DateTime date_creation { get; set; }
        public System.DateTime date_connexion { get; set; }
        public bool etat { get; set; }
        public bool connected { get; set; }
    }
}
