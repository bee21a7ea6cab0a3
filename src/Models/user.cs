/*
 * Holds one user account's stored values (identity, contact, credentials, location, verification
 * and notification flags, timestamps) and links to related records. The constructor gives all
 * thirteen collection properties an empty HashSet, so callers can add to them at once without null
 * checks. The single adresse reference and every scalar field keep their type defaults until set.
 */
namespace TorvoTro.Models
{
    using System;
    using System.Collections.Generic;
    
    public class user
    {
        /// <summary>
        /// After construction each collection is empty, not null; a setter can still replace any of
        /// them with another ICollection implementation or null.
        /// </summary>
        public user()
        {
            this.change_request = new HashSet<change_request>();
            this.code_reduction = new HashSet<code_reduction>();
            this.commande = new HashSet<commande>();
            this.favoris = new HashSet<favoris>();
            this.parrainage = new HashSet<parrainage>();
            // A second set of parrainage kept apart from parrainage; the two are never merged
            // here.
            this.parrainage1 = new HashSet<parrainage>();
            this.prestataire_reviews = new HashSet<prestataire_reviews>();
            this.review = new HashSet<review>();
            this.sponsor = new HashSet<sponsor>();
            this.user_review = new HashSet<user_review>();
            this.user_device = new HashSet<user_device>();
            this.favoris1 = new HashSet<favoris>();
            this.adresse1 = new HashSet<adresse>();
        }
    
        public int id { get; set; }
        public string username { get; set; }
        public string email { get; set; }
        public string sexe { get; set; }
        public string password { get; set; }
        public string tel { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null;
        /// send_at behaves the same.
        /// </summary>
        public System.DateTime created_at { get; set; }
        public System.DateTime updated_at { get; set; }
        public string social_token { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public bool is_verified { get; set; }
        public bool is_active { get; set; }
        /// <summary>
        /// Nothing in this class keeps verified_at in step with is_verified; each is set on its
        /// own.
        /// </summary>
        public Nullable<System.DateTime> verified_at { get; set; }
        /// <summary>
        /// Nullable bool has three states, so null must be handled apart from false here and in the
        /// two notification flags.
        /// </summary>
        public Nullable<bool> is_vip { get; set; }
        public string confirmation_code { get; set; }
        public string uuid { get; set; }
        public Nullable<bool> receives_notifications { get; set; }
        public Nullable<bool> receives_newsletter { get; set; }
        public string api_token { get; set; }
        public int compteur { get; set; }
        public System.DateTime send_at { get; set; }
        public string image { get; set; }
        public string type { get; set; }
        public Nullable<int> facebook_id { get; set; }
        /// <summary>
        /// Stored separately from the adresse reference below; this class does not keep the id and
        /// the object consistent.
        /// </summary>
        public Nullable<int> main_address_id { get; set; }
        public string name { get; set; }
        public string lastname { get; set; }
    
        /// <summary>
        /// Virtual, so a derived type may override the getter and setter; the same holds for every
        /// collection below.
        /// </summary>
        public virtual adresse adresse { get; set; }
        public virtual ICollection<change_request> change_request { get; set; }
        public virtual ICollection<code_reduction> code_reduction { get; set; }
        public virtual ICollection<commande> commande { get; set; }
        public virtual ICollection<favoris> favoris { get; set; }
        public virtual ICollection<parrainage> parrainage { get; set; }
        public virtual ICollection<parrainage> parrainage1 { get; set; }
        public virtual ICollection<prestataire_reviews> prestataire_reviews { get; set; }
        public virtual ICollection<review> review { get; set; }
        public virtual ICollection<sponsor> sponsor { get; set; }
        public virtual ICollection<user_review> user_review { get; set; }
        public virtual ICollection<user_device> user_device { get; set; }
        public virtual ICollection<favoris> favoris1 { get; set; }
        public virtual ICollection<adresse> adresse1 { get; set; }
    }
}
