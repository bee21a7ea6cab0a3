/*
 * Entity recording a dated prix and prix_promo for a service that the plain int id_service
 * identifies.
 */
using System;

namespace TorvoTro.Models
{
    public class prix_service
    {
        public int id { get; set; }
        public System.DateTime date { get; set; }
        public double prix { get; set; }
        public double prix_promo { get; set; }
        public int id_service { get; set; }
    }
}
