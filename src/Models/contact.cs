/*
 * Entity for a message received through a contact form, with a read flag lu and an insertion date.
 */
using System;

namespace TorvoTro.Models
{
    public class contact
    {
        public int id { get; set; }
        public string nom_prenom { get; set; }
        public string email { get; set; }
        public string tel { get; set; }
        public string sujet { get; set; }
        public string message { get; set; }
        public System.DateTime date_insertion { get; set; }
        public bool lu { get; set; }
    }
}
