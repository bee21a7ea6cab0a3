/*
 * Entity for an option chosen on a reservation. It links the reservation to an option_service
 * through service_option_id and collects the commande_option_item rows ordered against it.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class reservation_option_item
    {
        public reservation_option_item()
        {
            this.commande_option_item = new HashSet<commande_option_item>();
        }
    
        public int id { get; set; }
        public int reservation_id { get; set; }
        /// <summary>
        /// nbre_participants is a non-nullable int, so it defaults to 0 on a new instance unless it
        /// is set.
        /// </summary>
        public int nbre_participants { get; set; }
        public string uuid { get; set; }
        public int service_option_id { get; set; }
        public System.DateTime created_at { get; set; }
        public System.DateTime modified_at { get; set; }
    
        public virtual ICollection<commande_option_item> commande_option_item { get; set; }
        public virtual option_service option_service { get; set; }
        public virtual reservation reservation { get; set; }
    }
}
