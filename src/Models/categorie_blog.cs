/*
 * Entity for a blog category with an int ordre and a publication flag.
 */
namespace TorvoTro.Models
{
    public class categorie_blog
    {
        public int id { get; set; }
        public string titre { get; set; }
        public int ordre { get; set; }
        public bool publication { get; set; }
    }
}
