/*
 * Entity for a device registered to a user, with a token and optional times for update and last
 * access.
 */
using System;

namespace TorvoTro.Models
{
    public class user_device
    {
        public int id { get; set; }
        public int user_id { get; set; }
        public string title { get; set; }
        public string device_token { get; set; }
        public System.DateTime created_at { get; set; }
        public Nullable<System.DateTime> updated_at { get; set; }
        public Nullable<System.DateTime> last_accessed { get; set; }
    
        public virtual user user { get; set; }
    }
}
