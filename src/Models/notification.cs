/*
 * Defines a notification row tied to a reservation, with an optional prestataire id, creation
 * date, display flag and numeric reponse.
 */
namespace TorvoTro.Models
{
    using System;
    
    public class notification
    {
        public int id { get; set; }
        public int id_reservation { get; set; }
        public Nullable<int> id_prestataire { get; set; }
        public Nullable<System.DateTime> date_creation { get; set; }
        public Nullable<bool> affichage_encours { get; set; }
        public Nullable<int> reponse { get; set; }
    
        public virtual reservation reservation { get; set; }
    }
}
