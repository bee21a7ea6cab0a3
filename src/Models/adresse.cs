/*
 * Entity for a place, with a postal code, locality, free text and coordinates. Reservations, users
 * and prestataires reference it, through four collections.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class adresse
    {
        public adresse()
        {
            this.reservation = new HashSet<reservation>();
            this.user = new HashSet<user>();
            this.prestataire = new HashSet<prestataire>();
            // user and user1 are separate collections of the same type, so each one stands for a
            // different relationship between user and adresse.
            this.user1 = new HashSet<user>();
        }
    
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// code_postal is an int, so a postal code with leading zeros does not keep them.
        /// </summary>
        public Nullable<int> code_postal { get; set; }
        public string localite { get; set; }
        public string ville { get; set; }
        public string text { get; set; }
        public string pays { get; set; }
        /// <summary>
        /// Longitude and latitude are strings; callers must parse them before any numeric use.
        /// </summary>
        public string longitude { get; set; }
        public string latitude { get; set; }
        public string indication { get; set; }
    
        public virtual ICollection<reservation> reservation { get; set; }
        public virtual ICollection<user> user { get; set; }
        public virtual ICollection<prestataire> prestataire { get; set; }
        public virtual ICollection<user> user1 { get; set; }
    }
}
