/*
 * Entity for a pack reservation with the plain int references reservationId, idPack and
 * idPrestataire and its own titrePack and float prix. It has no navigation properties.
 */
using System;

namespace TorvoTro.Models
{
    public class reservation_pack
    {
        public int id { get; set; }
        public string refReservation { get; set; }
        public int reservationId { get; set; }
        public int idPack { get; set; }
        public string titrePack { get; set; }
        public int nbreParticipant { get; set; }
        public float prix { get; set; }
        public int idPrestataire { get; set; }
        public System.DateTime dateReservation { get; set; }
        public int etatReservation { get; set; }
        public string uid { get; set; }
    }
}
