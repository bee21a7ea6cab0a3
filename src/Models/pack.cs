/*
 * Entity for a pack with titles and descriptions in Fr, En and Ar, a view count vu and a window
 * from date_debut to date_fin.
 */
using System;

namespace TorvoTro.Models
{
    public class pack
    {
        public int id { get; set; }
        public string titreFr { get; set; }
        public string descriptionFr { get; set; }
        public string image { get; set; }
        /// <summary>
        /// id_service is a string rather than an int key, so no EF relationship checks what it
        /// holds.
        /// </summary>
        public string id_service { get; set; }
        public string descriptionEn { get; set; }
        /// <summary>
        /// prix and prix_promo are float, unlike the double prices elsewhere, so arithmetic that
        /// mixes them widens to double.
        /// </summary>
        public float prix { get; set; }
        public float prix_promo { get; set; }
        public System.DateTime date_debut { get; set; }
        public System.DateTime date_fin { get; set; }
        public System.DateTime date_insertion { get; set; }
        public int vu { get; set; }
        public bool etat { get; set; }
        public string titreEn { get; set; }
        public string titreAr { get; set; }
        public string descriptionAr { get; set; }
    }
}
