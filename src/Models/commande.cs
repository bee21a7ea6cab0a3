/*
 * Entity for an order. It references its payment mode and its user, and may also reference a
 * parrainage and a code_reduction. It holds its commande_item lines and its facture records as
 * collections.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class commande
    {
        public commande()
        {
            this.commande_item = new HashSet<commande_item>();
            this.facture = new HashSet<facture>();
        }
    
        public int id { get; set; }
        public string prefix { get; set; }
        /// <summary>
        /// When this is null the parrainage navigation is null; code_reduction_id works the same
        /// way for code_reduction.
        /// </summary>
        public Nullable<int> parrainage_id { get; set; }
        public int client_id_id { get; set; }
        public int mode_paiement_id { get; set; }
        public Nullable<int> code_reduction_id { get; set; }
        public System.DateTime created_at { get; set; }
        public System.DateTime modified_at { get; set; }
        /// <summary>
        /// montant is a double, so sums of amounts can carry binary rounding error. Round before
        /// comparing or displaying.
        /// </summary>
        public double montant { get; set; }
        public int reference { get; set; }
        /// <summary>
        /// etat_paiement is nullable, so an order can have no payment state at all.
        /// </summary>
        public Nullable<int> etat_paiement { get; set; }
        public string uuid { get; set; }
    
        public virtual code_reduction code_reduction { get; set; }
        public virtual mode_paiement mode_paiement { get; set; }
        public virtual parrainage parrainage { get; set; }
        public virtual user user { get; set; }
        public virtual ICollection<commande_item> commande_item { get; set; }
        public virtual ICollection<facture> facture { get; set; }
    }
}
