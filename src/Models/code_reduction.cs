/*
 * Entity for a reduction code that may be tied to a user. It has separate windows for publication
 * and for consumption, and commande collects the orders that reference it.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class code_reduction
    {
        public code_reduction()
        {
            this.commande = new HashSet<commande>();
        }
    
        public int id { get; set; }
        public Nullable<int> user_id { get; set; }
        /// <summary>
        /// nombre_jetons is nullable, so null stays distinct from zero.
        /// </summary>
        public Nullable<int> nombre_jetons { get; set; }
        public System.DateTime date_debut_publication { get; set; }
        public System.DateTime date_fin_publication { get; set; }
        public System.DateTime date_debut_consommation { get; set; }
        public System.DateTime date_fin_consommation { get; set; }
    
        /// <summary>
        /// Null whenever user_id is null.
        /// </summary>
        public virtual user user { get; set; }
        public virtual ICollection<commande> commande { get; set; }
    }
}
