/*
 * Entity for a favourites entry owned through user_id_id. It may point to a prestataire through
 * the nullable prestataire_id_id.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class favoris
    {
        public favoris()
        {
            // prestataire1 and user1 are collections separate from the single prestataire and user
            // navigations, so each maps to its own relationship.
            this.prestataire1 = new HashSet<prestataire>();
            this.user1 = new HashSet<user>();
        }
    
        public int id { get; set; }
        public int user_id_id { get; set; }
        public string favoris_name { get; set; }
        public System.DateTime added_at { get; set; }
        public Nullable<int> prestataire_id_id { get; set; }
    
        public virtual prestataire prestataire { get; set; }
        public virtual user user { get; set; }
        public virtual ICollection<prestataire> prestataire1 { get; set; }
        public virtual ICollection<user> user1 { get; set; }
    }
}
