/*
 * Entity for a region with a titre and a bool etat.
 */
namespace TorvoTro.Models
{
    public class region
    {
        public int id { get; set; }
        public string titre { get; set; }
        public bool etat { get; set; }
    }
}
