/*
 * Entity holding En and Ar text for a row identified by id_rubrique together with type.
 * descriptionEn and description_En, like their Ar pair, are distinct columns.
 */
namespace TorvoTro.Models
{
    public class traduction
    {
        public int id { get; set; }
        public int id_rubrique { get; set; }
        public string type { get; set; }
        public string titreEn { get; set; }
        public string titreAr { get; set; }
        public string labelEn { get; set; }
        public string labelAr { get; set; }
        public string descriptionEn { get; set; }
        public string descriptionAr { get; set; }
        public string description_En { get; set; }
        public string description_Ar { get; set; }
    }
}
