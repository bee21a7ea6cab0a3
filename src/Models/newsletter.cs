/*
 * Entity for a newsletter email address with its insertion date.
 */
using System;

namespace TorvoTro.Models
{
    public class newsletter
    {
        public int id { get; set; }
        public string email { get; set; }
        public System.DateTime date_insertion { get; set; }
    }
}
