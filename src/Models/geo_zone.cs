/*
 * Entity for a named zone bounded by four coordinate strings, which callers must parse before
 * numeric use.
 */
namespace TorvoTro.Models
{
    public class geo_zone
    {
        public int id { get; set; }
        public string latitude_x { get; set; }
        public string latitude_y { get; set; }
        public string longitude_x { get; set; }
        public string longitude_y { get; set; }
        public string zone_name { get; set; }
    }
}
