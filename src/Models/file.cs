/*
 * Entity holding an id and an image string; the @ only escapes the identifier file.
 */
namespace TorvoTro.Models
{
    public class @file
    {
        public int id { get; set; }
        public string image { get; set; }
    }
}
