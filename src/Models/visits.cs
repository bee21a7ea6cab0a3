/*
 * Entity holding a single visit count nbre_visite.
 */
namespace TorvoTro.Models
{
    public class visits
    {
        public int id { get; set; }
        public int nbre_visite { get; set; }
    }
}
