/*
 * Entity marking a user as a sponsor, with the parrainage rows that reference it.
 */
using System.Collections.Generic;

namespace TorvoTro.Models
{
    public class sponsor
    {
        public sponsor()
        {
            this.parrainage = new HashSet<parrainage>();
        }
    
        public int id { get; set; }
        public int user_id { get; set; }
    
        public virtual ICollection<parrainage> parrainage { get; set; }
        public virtual user user { get; set; }
    }
}
