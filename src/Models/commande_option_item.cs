/*
 * Entity for an ordered option line tied to one reservation_option_item. It has its own quantity,
 * a confirmation flag and an optional duration and amount.
 */
using System;

namespace TorvoTro.Models
{
    public class commande_option_item
    {
        public int id { get; set; }
        public int reservation_option_item_id { get; set; }
        public string title { get; set; }
        public Nullable<int> duree { get; set; }
        public int quantite { get; set; }
        public System.DateTime created_at { get; set; }
        public Nullable<System.DateTime> updated_at { get; set; }
        public bool is_confirmed { get; set; }
        public string uid { get; set; }
        /// <summary>
        /// montant is nullable, so totals must treat a missing amount separately from 0.
        /// </summary>
        public Nullable<double> montant { get; set; }
    
        public virtual reservation_option_item reservation_option_item { get; set; }
    }
}
