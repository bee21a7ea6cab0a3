/*
 * Plain entity linking a prestataire to a service by id, with virtual navigation properties for
 * the two linked records.
 */
using System.Linq.Expressions;
using System.Web;

namespace TorvoTro.Models
{
    public class prestataire_service
    {
        //DB Fields
        public int id { get; set; }
        public int id_prestataire { get; set; }
        public int id_service { get; set; }


        //Navigation Properties
        public virtual prestataire prestataire { get; set; }
        public virtual service service { get; set; }
    }
}
