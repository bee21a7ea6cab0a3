-- Schema of the torvotro database: the tables that the TorvoTro jobs read and write.

CREATE TABLE IF NOT EXISTS `adresse` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255),
  `code_postal` int,
  `localite` varchar(255),
  `ville` varchar(255),
  `text` varchar(255),
  `pays` varchar(255),
  `longitude` varchar(255),
  `latitude` varchar(255),
  `indication` varchar(255)
);

CREATE TABLE IF NOT EXISTS `categorie` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `titreFr` varchar(255),
  `descriptionFr` varchar(255),
  `image` varchar(255),
  `image_banner` varchar(255),
  `image_carre` varchar(255),
  `publication` tinyint(1) NOT NULL,
  `ordre` int,
  `titre_seo` varchar(255),
  `description_seo` varchar(255),
  `keyword_seo` varchar(255)
);

CREATE TABLE IF NOT EXISTS `commande_item` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `reservation_id` int NOT NULL,
  `commande_id` int NOT NULL,
  `title` varchar(255),
  `duree` int,
  `quantite` int NOT NULL,
  `item_id` int NOT NULL,
  `item_uuid` varchar(255),
  `item_index` int NOT NULL,
  `facture_id` int,
  `is_confirmed` tinyint(1) NOT NULL
);

CREATE TABLE IF NOT EXISTS `etat_reservation` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `etat` varchar(255)
);

CREATE TABLE IF NOT EXISTS `horaires_prestation` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `temps_debut` time NOT NULL,
  `temps_fin` time NOT NULL,
  `majoration` double
);

CREATE TABLE IF NOT EXISTS `notification` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `id_reservation` int NOT NULL,
  `id_prestataire` int,
  `date_creation` datetime,
  `affichage_encours` tinyint(1),
  `reponse` int
);

CREATE TABLE IF NOT EXISTS `option_service` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `titreFr` varchar(255),
  `prix` double NOT NULL,
  `prix_promo` double,
  `etat` tinyint(1) NOT NULL,
  `description` varchar(255),
  `uuid` varchar(255)
);

CREATE TABLE IF NOT EXISTS `prestataire` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `nom_prenom` varchar(255),
  `email` varchar(255),
  `adresse` varchar(255),
  `tel` varchar(255),
  `id_fournisseur` int NOT NULL,
  `login` varchar(255),
  `motPasse` varchar(255),
  `activite` varchar(255),
  `avatar` varchar(255),
  `id_service` varchar(255),
  `date_insertion` varchar(255),
  `publication` tinyint(1) NOT NULL,
  `formation` varchar(255),
  `experience` varchar(255),
  `sexe_client` varchar(255),
  `sexe_prestataire` varchar(255),
  `email_notification` int NOT NULL,
  `id_adresse` int,
  `firstname` varchar(255)
);

CREATE TABLE IF NOT EXISTS `prestataire_service` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `id_prestataire` int NOT NULL,
  `id_service` int NOT NULL
);

CREATE TABLE IF NOT EXISTS `reservation` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `nombre_personne` int,
  `date_reservation` datetime NOT NULL,
  `id_client` int,
  `id_prestataire` int,
  `date_annulation` datetime,
  `date_modification` datetime,
  `date_insertion` datetime,
  `sexe_prestataire` varchar(255),
  `service_id` int,
  `montant` double,
  `montant_reste` double,
  `horaire_reservation_id` int,
  `address_id` int,
  `reservation_status_id` int,
  `user_agent` varchar(255),
  `uid` varchar(255)
);

CREATE TABLE IF NOT EXISTS `reservation_item` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `reservation_id` int NOT NULL,
  `item_name` varchar(255),
  `item_id` int,
  `prix_normal` double,
  `prix_promo` double,
  `quantite` int NOT NULL,
  `sexe_prestataire` int,
  `date_prestation` datetime,
  `heure_prestation` int,
  `uuid` varchar(255)
);

CREATE TABLE IF NOT EXISTS `reservation_option_item` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `reservation_id` int NOT NULL,
  `nbre_participants` int NOT NULL,
  `uuid` varchar(255),
  `service_option_id` int NOT NULL,
  `created_at` datetime NOT NULL,
  `modified_at` datetime NOT NULL
);

CREATE TABLE IF NOT EXISTS `service` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `titreFr` varchar(255),
  `labelFr` varchar(255),
  `descriptionFr` varchar(255),
  `description_Fr` varchar(255),
  `duree_prestation` varchar(255),
  `image` varchar(255),
  `alt` varchar(255),
  `title` varchar(255),
  `categorie_id` int,
  `date_insertion` datetime NOT NULL,
  `etat` tinyint(1) NOT NULL,
  `prix` double NOT NULL,
  `prix_promo` double,
  `isVip` tinyint(1) NOT NULL,
  `uuid` varchar(255),
  `promotion_id` int,
  `titre_seo` varchar(255),
  `description_seo` varchar(255),
  `keyword_seo` varchar(255)
);

CREATE TABLE IF NOT EXISTS `user` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `username` varchar(255),
  `email` varchar(255),
  `sexe` varchar(255),
  `password` varchar(255),
  `tel` varchar(255),
  `created_at` datetime NOT NULL,
  `updated_at` datetime NOT NULL,
  `social_token` varchar(255),
  `latitude` varchar(255),
  `longitude` varchar(255),
  `is_verified` tinyint(1) NOT NULL,
  `is_active` tinyint(1) NOT NULL,
  `verified_at` datetime,
  `is_vip` tinyint(1),
  `confirmation_code` varchar(255),
  `uuid` varchar(255),
  `receives_notifications` tinyint(1),
  `receives_newsletter` tinyint(1),
  `api_token` varchar(255),
  `compteur` int NOT NULL,
  `send_at` datetime NOT NULL,
  `image` varchar(255),
  `type` varchar(255),
  `facebook_id` int,
  `main_address_id` int,
  `name` varchar(255),
  `lastname` varchar(255)
);
