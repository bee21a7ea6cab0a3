/*
 * Entity for a time slot from temps_debut to temps_fin with an optional majoration. It lists the
 * reservations that reference the slot.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class horaires_prestation
    {
        public horaires_prestation()
        {
            this.reservation = new HashSet<reservation>();
        }
    
        public int id { get; set; }
        public System.TimeSpan temps_debut { get; set; }
        public System.TimeSpan temps_fin { get; set; }
        /// <summary>
        /// Nullable, so code that prices a reservation must handle a slot that has no majoration.
        /// </summary>
        public Nullable<double> majoration { get; set; }
    
        public virtual ICollection<reservation> reservation { get; set; }
    }
}
