/*
 * Entity for one line of an order. It ties a commande to a reservation and, optionally, to a
 * facture.
 */
using System;

namespace TorvoTro.Models
{
    public class commande_item
    {
        public int id { get; set; }
        public int reservation_id { get; set; }
        public int commande_id { get; set; }
        public string title { get; set; }
        /// <summary>
        /// duree is nullable while quantite is not, so a line always has a quantity but may have no
        /// duration.
        /// </summary>
        public Nullable<int> duree { get; set; }
        public int quantite { get; set; }
        public int item_id { get; set; }
        public string item_uuid { get; set; }
        public int item_index { get; set; }
        /// <summary>
        /// Nullable, so a line may belong to no facture; the facture navigation is then null.
        /// </summary>
        public Nullable<int> facture_id { get; set; }
        public bool is_confirmed { get; set; }
    
        public virtual commande commande { get; set; }
        public virtual facture facture { get; set; }
        public virtual reservation reservation { get; set; }
    }
}
