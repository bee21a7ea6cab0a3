/*
 * Entity for an invoice belonging to one commande. Its totals are stored as doubles, and
 * commande_item gathers the lines it covers.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class facture
    {
        public facture()
        {
            this.commande_item = new HashSet<commande_item>();
        }
    
        public int id { get; set; }
        public int commande_id { get; set; }
        public System.DateTime created_at { get; set; }
        public System.DateTime date_facture { get; set; }
        /// <summary>
        /// The totals are separate columns and nothing here derives one from another, so code that
        /// changes total_ht or total_tva must update total_ttc itself.
        /// </summary>
        public double total_ht { get; set; }
        public double total_tva { get; set; }
        public double total_ttc { get; set; }
        public double total_remise { get; set; }
        public System.DateTime modified_at { get; set; }
        public int reference { get; set; }
        public string prefix { get; set; }
    
        public virtual commande commande { get; set; }
        public virtual ICollection<commande_item> commande_item { get; set; }
    }
}
