/*
 * Entity for a dated price promotion. It carries the plain ints id_service and id_option_service
 * and also service and option_service collections. Each int is a separate property from its
 * collection, so changing one does not change the other on the object.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class promotion
    {
        public promotion()
        {
            this.service = new HashSet<service>();
            this.option_service = new HashSet<option_service>();
        }
    
        /// <summary>
        /// The collections start empty, so services and options can be added before EF loads
        /// anything.
        /// </summary>
        public int id { get; set; }
        public int id_service { get; set; }
        public int id_option_service { get; set; }
        public double prix { get; set; }
        public double prix_promo { get; set; }
        public System.DateTime date_debut { get; set; }
        public System.DateTime date_fin { get; set; }
        public bool etat { get; set; }
    
        public virtual ICollection<service> service { get; set; }
        public virtual ICollection<option_service> option_service { get; set; }
    }
}
