/*
 * Holds one service offering: French titles and descriptions, duration, image text, pricing,
 * visibility flags, SEO text and a link to its category. It is a plain data class with no logic.
 * Nullable fields may be left empty, and the virtual category property lets derived classes
 * override how the related object is reached.
 */
using System;

namespace TorvoTro.Models
{
    public class service
    {
        public int id { get; set; }
        public string titreFr { get; set; }
        public string labelFr { get; set; }
        public string descriptionFr { get; set; }
        public string description_Fr { get; set; }
        public string duree_prestation { get; set; }
        public string image { get; set; }
        public string alt { get; set; }
        public string title { get; set; }
        /// <summary>
        /// Nullable, so a service can exist without a category id.
        /// </summary>
        public Nullable<int> categorie_id { get; set; }
        public System.DateTime date_insertion { get; set; }
        public bool etat { get; set; }
        public double prix { get; set; }
        /// <summary>
        /// Nullable, so a service can have no promotional price alongside its regular prix.
        /// </summary>
        public Nullable<double> prix_promo { get; set; }
        public bool isVip { get; set; }
        public string uuid { get; set; }
        public Nullable<int> promotion_id { get; set; }
        public string titre_seo { get; set; }
        public string description_seo { get; set; }
        public string keyword_seo { get; set; }
    
        public virtual categorie categorie { get; set; }
    }
}
