/*
 * Entity for a rating tied to a reservation. The ids of the reviewed user and of the reviewed
 * prestataire are both nullable, and reviewer is a plain int with no navigation.
 */
using System;

namespace TorvoTro.Models
{
    public class review
    {
        public int id { get; set; }
        public int reviewed_reservation_id { get; set; }
        public Nullable<int> user_reviewed_id { get; set; }
        public Nullable<int> prestataire_reviewed_id { get; set; }
        public int review_rating { get; set; }
        public string review_body { get; set; }
        public int reviewer { get; set; }
    
        public virtual prestataire prestataire { get; set; }
        public virtual reservation reservation { get; set; }
        public virtual user user { get; set; }
    }
}
