/*
 * Entity for a subcategory with titles and descriptions in Fr, En and Ar. id_categorie is a plain
 * int with no navigation, so its parent is found by lookup.
 */
namespace TorvoTro.Models
{
    public class sous_categorie
    {
        public int id { get; set; }
        public string titreFr { get; set; }
        public string titreEn { get; set; }
        public string titreAr { get; set; }
        public string descriptionFr { get; set; }
        public string descriptionEn { get; set; }
        public string descriptionAr { get; set; }
        public string image { get; set; }
        public int id_categorie { get; set; }
        public bool publication { get; set; }
    }
}
