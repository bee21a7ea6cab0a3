/*
 * Entity for a change request on a reservation. It links to the reservation, to the user who made
 * it and, through the nullable traitee_par_id, to an administrator.
 */
using System;

namespace TorvoTro.Models
{
    public class change_request
    {
        public int id { get; set; }
        public int client_id { get; set; }
        public int reservation_id { get; set; }
        public Nullable<int> traitee_par_id { get; set; }
        /// <summary>
        /// annulation is a nullable bool, so it has three states: true, false and unset.
        /// </summary>
        public Nullable<bool> annulation { get; set; }
        public string detail_modification { get; set; }
        public System.DateTime created_at { get; set; }
        public string raison { get; set; }
    
        public virtual administrator administrator { get; set; }
        public virtual user user { get; set; }
        public virtual reservation reservation { get; set; }
    }
}
