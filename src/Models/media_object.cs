/*
 * Entity recording a stored media URL and when it was created.
 */
using System;

namespace TorvoTro.Models
{
    public class media_object
    {
        public int id { get; set; }
        public string content_url { get; set; }
        public System.DateTime created_at { get; set; }
    }
}
