/*
 * Entity describing one reservation, with columns for the number of people, dates, amounts and
 * related ids, plus navigation properties to related records. The constructor starts every
 * collection empty, so a new instance can be filled without null checks.
 */
namespace TorvoTro.Models
{
    using System;
    using System.Collections.Generic;
    
    public class reservation
    {
        public reservation()
        {
            this.change_request = new HashSet<change_request>();
            this.commande_item = new HashSet<commande_item>();
            this.reservation_option_item = new HashSet<reservation_option_item>();
            this.review = new HashSet<review>();
            this.reservation_item = new HashSet<reservation_item>();
            this.option_service = new HashSet<option_service>();
            this.notification = new HashSet<notification>();
        }
    
        public int id { get; set; }
        /// <summary>
        /// Nullable ints like this one stay null on a new instance rather than 0.
        /// </summary>
        public Nullable<int> nombre_personne { get; set; }
        /// <summary>
        /// Unlike the three other dates, date_reservation is a non-nullable DateTime and holds
        /// DateTime.MinValue on a new instance.
        /// </summary>
        public System.DateTime date_reservation { get; set; }
        public Nullable<int> id_client { get; set; }
        public Nullable<int> id_prestataire { get; set; }
        public Nullable<System.DateTime> date_annulation { get; set; }
        public Nullable<System.DateTime> date_modification { get; set; }
        public Nullable<System.DateTime> date_insertion { get; set; }
        public string sexe_prestataire { get; set; }
        public Nullable<int> service_id { get; set; }
        /// <summary>
        /// Both amounts are nullable doubles, so a missing amount is null, distinct from 0.
        /// </summary>
        public Nullable<double> montant { get; set; }
        public Nullable<double> montant_reste { get; set; }
        public Nullable<int> horaire_reservation_id { get; set; }
        public Nullable<int> address_id { get; set; }
        public Nullable<int> reservation_status_id { get; set; }
        public string user_agent { get; set; }
        public string uid { get; set; }
    
        /// <summary>
        /// Navigation properties are virtual so Entity Framework can override them in generated
        /// proxy types.
        /// </summary>
        public virtual adresse adresse { get; set; }
        /// <summary>
        /// The constructor assigns a HashSet here, so adding the same object twice keeps only one
        /// entry.
        /// </summary>
        public virtual ICollection<change_request> change_request { get; set; }
        public virtual ICollection<commande_item> commande_item { get; set; }
        public virtual etat_reservation etat_reservation { get; set; }
        public virtual horaires_prestation horaires_prestation { get; set; }
        public virtual ICollection<reservation_option_item> reservation_option_item { get; set; }
        public virtual service service { get; set; }
        public virtual ICollection<review> review { get; set; }
        public virtual ICollection<reservation_item> reservation_item { get; set; }
        public virtual ICollection<option_service> option_service { get; set; }
        public virtual ICollection<notification> notification { get; set; }
    }
}
