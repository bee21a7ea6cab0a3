/*
 * Entity for a titled promo with a float valeur, a window from date_debut to date_fin, a bool etat
 * and an int type.
 */
using System;

namespace TorvoTro.Models
{
    public class promo
    {
        public int id { get; set; }
        public System.DateTime date_debut { get; set; }
        public System.DateTime date_fin { get; set; }
        public string titre { get; set; }
        public float valeur { get; set; }
        public bool etat { get; set; }
        public int type { get; set; }
    }
}
