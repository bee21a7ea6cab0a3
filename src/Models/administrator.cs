/*
 * Entity for an administrator account. Its change_request collection gathers the requests whose
 * administrator navigation points to it.
 */
using System;
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class administrator
    {
        public administrator()
        {
            // Starts empty so code can Add requests to a new instance without a null check.
            this.change_request = new HashSet<change_request>();
        }
    
        public int id { get; set; }
        public string login { get; set; }
        public string motPasse { get; set; }
        public string motPasseMd5 { get; set; }
        public int type { get; set; }
        public System.DateTime date { get; set; }
    
        public virtual ICollection<change_request> change_request { get; set; }
    }
}
