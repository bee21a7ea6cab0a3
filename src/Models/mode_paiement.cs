/*
 * Entity for a payment mode with an optional int majoration, listing the commande and paiement
 * rows that use it.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class mode_paiement
    {
        public mode_paiement()
        {
            this.commande = new HashSet<commande>();
            this.paiement = new HashSet<paiement>();
        }
    
        public int id { get; set; }
        public string mode { get; set; }
        public Nullable<int> majoration { get; set; }
        /// <summary>
        /// is_active is nullable, so any filter on it must decide how null is treated.
        /// </summary>
        public Nullable<bool> is_active { get; set; }
        public System.DateTime updated_at { get; set; }
    
        public virtual ICollection<commande> commande { get; set; }
        public virtual ICollection<paiement> paiement { get; set; }
    }
}
