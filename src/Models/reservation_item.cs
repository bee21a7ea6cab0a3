/*
 * Entity for one item of a reservation, with optional prices, provider sex, date and hour, and a
 * uuid.
 */
using System;

namespace TorvoTro.Models
{
    public class reservation_item
    {
        public int id { get; set; }
        public int reservation_id { get; set; }
        public string item_name { get; set; }
        public Nullable<int> item_id { get; set; }
        /// <summary>
        /// Both prices are nullable, so a total must handle items that have either price missing.
        /// </summary>
        public Nullable<double> prix_normal { get; set; }
        public Nullable<double> prix_promo { get; set; }
        public int quantite { get; set; }
        public Nullable<int> sexe_prestataire { get; set; }
        public Nullable<System.DateTime> date_prestation { get; set; }
        /// <summary>
        /// The hour is a nullable int kept apart from date_prestation, so a full moment has to be
        /// built from the two fields.
        /// </summary>
        public Nullable<int> heure_prestation { get; set; }
        public string uuid { get; set; }
    
        public virtual reservation reservation { get; set; }
    }
}
