/*
 * Lookup entity holding one etat string, with the reservations that reference it.
 */
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class etat_reservation
    {
        public etat_reservation()
        {
            this.reservation = new HashSet<reservation>();
        }
    
        public int id { get; set; }
        public string etat { get; set; }
    
        public virtual ICollection<reservation> reservation { get; set; }
    }
}
