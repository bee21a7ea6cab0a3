/*
 * Entity for a note and comment about a reviewed id, with navigations to both a prestataire and a
 * user.
 */
using System;

namespace TorvoTro.Models
{
    public class user_review
    {
        public int id { get; set; }
        public int user_reviewed_id { get; set; }
        public int reviewer_id { get; set; }
        public int note { get; set; }
        public string comment { get; set; }
        public System.DateTime created_at { get; set; }
        public System.DateTime modified_at { get; set; }
    
        public virtual prestataire prestataire { get; set; }
        public virtual user user { get; set; }
    }
}
