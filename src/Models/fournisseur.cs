/*
 * Entity for a supplier account with company, tax, contact and login fields and a publication
 * flag. Here user is a string column, not the user entity.
 */
using System;

namespace TorvoTro.Models
{
    public class fournisseur
    {
        public int id { get; set; }
        public string societe { get; set; }
        public string registre_commerce { get; set; }
        public string matricule_fiscal { get; set; }
        public string code_comptable { get; set; }
        public int role { get; set; }
        public string adresse { get; set; }
        public string tel { get; set; }
        public string email { get; set; }
        public string user { get; set; }
        public string motPasse { get; set; }
        public string motPasseMd5 { get; set; }
        public System.DateTime date_insertion { get; set; }
        public bool publication { get; set; }
    }
}
