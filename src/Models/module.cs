/*
 * Entity holding names and contents in Fr, En and Ar variants, plus an image, SEO fields and int
 * ordering. moduleParent and menu1 are plain ints, so any hierarchy is resolved by lookups, not by
 * navigation.
 */
namespace TorvoTro.Models
{
    public class module
    {
        public int id { get; set; }
        public string nomFr { get; set; }
        public string nomEn { get; set; }
        public string nomAr { get; set; }
        public string contenuFr { get; set; }
        public string contenuEn { get; set; }
        public string contenuAr { get; set; }
        public string image { get; set; }
        public int menu1 { get; set; }
        public int moduleParent { get; set; }
        public int ordre { get; set; }
        public string type { get; set; }
        public string seotitle { get; set; }
        public string seodescription { get; set; }
        public string seokey { get; set; }
    }
}
