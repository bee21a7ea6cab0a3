/*
 * Entity for a service option with a base prix, an optional prix_promo and a uuid. It is related
 * to services, promotions, reservations and reservation_option_item rows through four collections.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class option_service
    {
        public option_service()
        {
            // All four collections start empty, so new options can be linked without null checks.
            this.reservation_option_item = new HashSet<reservation_option_item>();
            this.promotion = new HashSet<promotion>();
            this.reservation = new HashSet<reservation>();
            this.service = new HashSet<service>();
        }
    
        public int id { get; set; }
        public string titreFr { get; set; }
        public double prix { get; set; }
        /// <summary>
        /// Nullable, so a price computation must treat a missing promo price separately from 0;
        /// prix always has a value.
        /// </summary>
        public Nullable<double> prix_promo { get; set; }
        public bool etat { get; set; }
        public string description { get; set; }
        public string uuid { get; set; }
    
        public virtual ICollection<reservation_option_item> reservation_option_item { get; set; }
        public virtual ICollection<promotion> promotion { get; set; }
        public virtual ICollection<reservation> reservation { get; set; }
        public virtual ICollection<service> service { get; set; }
    }
}
