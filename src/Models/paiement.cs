/*
 * Entity for a payment amount tied to one mode_paiement through mode_id. created_by is a nullable
 * int with no navigation.
 */
using System;

namespace TorvoTro.Models
{
    public class paiement
    {
        public int id { get; set; }
        public int mode_id { get; set; }
        public double montant { get; set; }
        public System.DateTime created_at { get; set; }
        public System.DateTime modified_at { get; set; }
        public Nullable<int> created_by { get; set; }
    
        public virtual mode_paiement mode_paiement { get; set; }
    }
}
