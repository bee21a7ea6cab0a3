/*
 * Entity for a blog post. id_categorie is a plain int with no navigation property, so its category
 * has to be read with a separate query.
 */
using System;

namespace TorvoTro.Models
{
    public class blog
    {
        public int id { get; set; }
        public string titre { get; set; }
        public string description { get; set; }
        public string image { get; set; }
        public string alt { get; set; }
        public string title { get; set; }
        public int id_categorie { get; set; }
        public System.DateTime date_insertion { get; set; }
        public bool publication { get; set; }
        public int vu { get; set; }
    }
}
