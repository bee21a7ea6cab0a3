/*
 * Entity linking a sponsor to users, with three optional timestamps, and listing the orders that
 * reference it. user and user1 are two navigations to the same type, so each needs its own foreign
 * key, and the mapping decides which key backs which.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class parrainage
    {
        public parrainage()
        {
            this.commande = new HashSet<commande>();
        }
    
        public int id { get; set; }
        /// <summary>
        /// email_id is an int key, not an address string.
        /// </summary>
        public int email_id { get; set; }
        public int sponsor_id { get; set; }
        public Nullable<System.DateTime> confirmed_at { get; set; }
        public Nullable<System.DateTime> invited_at { get; set; }
        public Nullable<System.DateTime> activated_at { get; set; }
        public int user_id { get; set; }
    
        public virtual ICollection<commande> commande { get; set; }
        public virtual sponsor sponsor { get; set; }
        public virtual user user { get; set; }
        public virtual user user1 { get; set; }
    }
}
