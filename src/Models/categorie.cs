/*
 * Entity for a service category with three image fields, a publication flag and SEO text. Its
 * services are reached through the service collection.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class categorie
    {
        public categorie()
        {
            this.service = new HashSet<service>();
        }
    
        public int id { get; set; }
        public string titreFr { get; set; }
        public string descriptionFr { get; set; }
        public string image { get; set; }
        public string image_banner { get; set; }
        public string image_carre { get; set; }
        public bool publication { get; set; }
        /// <summary>
        /// ordre is nullable, so code that sorts by it must decide where rows without a value go.
        /// </summary>
        public Nullable<int> ordre { get; set; }
        public string titre_seo { get; set; }
        public string description_seo { get; set; }
        public string keyword_seo { get; set; }
    
        public virtual ICollection<service> service { get; set; }
    }
}
