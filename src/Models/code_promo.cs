/*
 * Entity for a promo code with a double valeur, a bool etat and a window from date_depart to
 * date_echeance.
 */
using System;

namespace TorvoTro.Models
{
    public class code_promo
    {
        public int id { get; set; }
        public string code { get; set; }
        public double valeur { get; set; }
        public bool etat { get; set; }
        public System.DateTime date_depart { get; set; }
        public System.DateTime date_echeance { get; set; }
    }
}
