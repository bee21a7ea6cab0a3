/*
 * Entity model for a prestataire record, with scalar columns as properties and navigation
 * properties to an adresse and to favoris, review and service collections. The constructor fills
 * every collection with an empty HashSet, so a new instance never exposes a null collection. The
 * two favoris collections are separate relationships to the same entity type.
 */
namespace TorvoTro.Models
{
    using System;
    using System.Collections.Generic;
    
    public class prestataire
    {
        public prestataire()
        {
            this.favoris = new HashSet<favoris>();
            this.user_review = new HashSet<user_review>();
            this.review = new HashSet<review>();
            this.prestataire_reviews = new HashSet<prestataire_reviews>();
            this.prestataire_service = new HashSet<prestataire_service>();
            this.favoris1 = new HashSet<favoris>();
        }
    
        public int id { get; set; }
        public string nom_prenom { get; set; }
        public string email { get; set; }
        public string adresse { get; set; }
        public string tel { get; set; }
        public int id_fournisseur { get; set; }
        public string login { get; set; }
        public string motPasse { get; set; }
        public string activite { get; set; }
        public string avatar { get; set; }
        public string id_service { get; set; }
        public string date_insertion { get; set; }
        public bool publication { get; set; }
        public string formation { get; set; }
        public string experience { get; set; }
        public string sexe_client { get; set; }
        public string sexe_prestataire { get; set; }
        public int email_notification { get; set; }
        /// <summary>
        /// This is the only nullable integer column, so a record may have no id_adresse, whereas
        /// id_fournisseur and email_notification always hold a value.
        /// </summary>
        public Nullable<int> id_adresse { get; set; }
        public string firstname { get; set; }
    
        /// <summary>
        /// Marked virtual, which lets Entity Framework substitute lazy-loading proxies for these
        /// navigation properties.
        /// </summary>
        public virtual adresse adresse1 { get; set; }
        public virtual ICollection<favoris> favoris { get; set; }
        public virtual ICollection<user_review> user_review { get; set; }
        public virtual ICollection<review> review { get; set; }
        public virtual ICollection<prestataire_reviews> prestataire_reviews { get; set; }
        public virtual ICollection<prestataire_service> prestataire_service { get; set; }
        public virtual ICollection<favoris> favoris1 { get; set; }
    }
}
