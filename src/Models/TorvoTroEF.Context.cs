/*
 * Entity Framework 6 context that exposes one DbSet for each entity class in this namespace, so a
 * single instance queries and saves every model below. The constructor looks up its connection
 * through the configuration entry "TorvoTroEF". OnModelCreating throws
 * UnintentionalCodeFirstException, so the model cannot be built by code-first conventions and has
 * to come from the mapping metadata that the connection string names. Each instance tracks the
 * changes on the entities it loads until SaveChanges writes them.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace TorvoTro.Models
{
    public class TorvoTroEF : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF require a connection string with exactly this name in the
        /// application configuration. If the entry is missing, EF reports an error instead of
        /// falling back to a database named by convention.
        /// </summary>
        public TorvoTroEF()
            : base("name=TorvoTroEF")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // EF reaches this only when it tries to build the model from the classes. Throwing
            // stops that, so the mapping has to be supplied by the metadata in the connection
            // string.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext fills these public-setter DbSet properties when it is constructed. Each
        /// property is named after its entity class, so queries read as context.reservation and so
        /// on.
        /// </summary>
        public DbSet<administrator> administrator { get; set; }
        public DbSet<adresse> adresse { get; set; }
        public DbSet<blog> blog { get; set; }
        public DbSet<candidature> candidature { get; set; }
        public DbSet<categorie> categorie { get; set; }
        public DbSet<categorie_blog> categorie_blog { get; set; }
        public DbSet<change_request> change_request { get; set; }
        public DbSet<client> client { get; set; }
        public DbSet<code_promo> code_promo { get; set; }
        public DbSet<code_reduction> code_reduction { get; set; }
        public DbSet<code_vip> code_vip { get; set; }
        public DbSet<commande> commande { get; set; }
        public DbSet<commande_item> commande_item { get; set; }
        public DbSet<commande_option_item> commande_option_item { get; set; }
        public DbSet<contact> contact { get; set; }
        public DbSet<etat_reservation> etat_reservation { get; set; }
        public DbSet<facture> facture { get; set; }
        public DbSet<favoris> favoris { get; set; }
        /// <summary>
        /// The @ only lets C# use file as an identifier; the type and the property are both named
        /// file.
        /// </summary>
        public DbSet<@file> @file { get; set; }
        public DbSet<fournisseur> fournisseur { get; set; }
        public DbSet<geo_zone> geo_zone { get; set; }
        public DbSet<horaires_prestation> horaires_prestation { get; set; }
        public DbSet<media_object> media_object { get; set; }
        public DbSet<migration_versions> migration_versions { get; set; }
        public DbSet<mode_paiement> mode_paiement { get; set; }
        public DbSet<module> module { get; set; }
        public DbSet<newsletter> newsletter { get; set; }
        public DbSet<option_service> option_service { get; set; }
        public DbSet<pack> pack { get; set; }
        public DbSet<paiement> paiement { get; set; }
        public DbSet<parrainage> parrainage { get; set; }
        public DbSet<prestataire> prestataire { get; set; }
        public DbSet<prestataire_reviews> prestataire_reviews { get; set; }
        public DbSet<prestataire_service> prestataire_service { get; set; }
        public DbSet<prix_service> prix_service { get; set; }
        public DbSet<promo> promo { get; set; }
        public DbSet<promotion> promotion { get; set; }
        public DbSet<region> region { get; set; }
        public DbSet<reservation> reservation { get; set; }
        public DbSet<reservation_item> reservation_item { get; set; }
        public DbSet<reservation_option_item> reservation_option_item { get; set; }
        public DbSet<reservation_pack> reservation_pack { get; set; }
        public DbSet<review> review { get; set; }
        public DbSet<service> service { get; set; }
        public DbSet<sous_categorie> sous_categorie { get; set; }
        public DbSet<sponsor> sponsor { get; set; }
        public DbSet<traduction> traduction { get; set; }
        public DbSet<user> user { get; set; }
        public DbSet<user_device> user_device { get; set; }
        public DbSet<user_review> user_review { get; set; }
        public DbSet<visits> visits { get; set; }
        public DbSet<notification> notification { get; set; }
    }
}
