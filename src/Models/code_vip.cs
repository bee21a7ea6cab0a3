/*
 * Entity for a VIP code with a bool etat, a date_echeance and timestamps for creation and change,
 * with no links to other entities.
 */
using System;

namespace TorvoTro.Models
{
    public class code_vip
    {
        public int id { get; set; }
        public string code { get; set; }
        public bool etat { get; set; }
        public System.DateTime date_echeance { get; set; }
        public System.DateTime created_at { get; set; }
        public System.DateTime modified_at { get; set; }
    }
}
