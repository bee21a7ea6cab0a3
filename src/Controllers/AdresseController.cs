/*
 * Exposes read-only HTTP GET endpoints that look up addresses through the shared AdresseManager
 * instance. Each action turns its route values into a predicate and returns the matching records,
 * or one record for the id lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using TorvoTro.Manager;
using TorvoTro.Models;

namespace TorvoTro.Controllers
{
    public class AdresseController : ApiController
    {
        [Route("api/adresse/all")]
        [HttpGet]
        public List<adresse> GetAll()
        {
            // A predicate that is true for every row asks the manager for the whole address set.
            return AdresseManager.Instance.GetByExpression(c => true);
        }

        [HttpGet]
        [Route("api/adresse/id/{myWhere}")]
        public adresse GetByID(int myWhere)
        {
            return AdresseManager.Instance.GetAdresseByCondition(c => c.id == myWhere);
        }

        [Route("api/adresse/geolocalisation/{longitude}/{latitude}")]
        [HttpGet]
        public List<adresse> GetByPosition(string longitude, string latitude)
        {
            // Coordinates are compared as exact strings, so the same point written with a
            // different number format will not match.
            return AdresseManager.Instance.GetByExpression(c => c.longitude == longitude && c.latitude == latitude);
        }

        [Route("api/adresse/localite/{myWhere}")]
        [HttpGet]
        public List<adresse> GetByLocalite(string myWhere)
        {
            // Both sides are lower-cased and trimmed, so a route value of " Centre " matches a
            // stored "centre".
            return AdresseManager.Instance.GetByExpression(c => c.localite.ToLower().Trim() == myWhere.ToLower().Trim());
        }

        [HttpGet]
        [Route("api/adresse/ville/{myWhere}")]
        public List<adresse> GetByVille(string myWhere)
        {
            return AdresseManager.Instance.GetByExpression(c => c.ville.ToLower().Trim() == myWhere.ToLower().Trim());
        }

        [Route("api/adresse/pays/{myWhere}")]
        [HttpGet]
        public List<adresse> GetByPays(string myWhere)
        {
            return AdresseManager.Instance.GetByExpression(c => c.pays.ToLower().Trim() == myWhere.ToLower().Trim());
        }

        [HttpGet]
        [Route("api/adresse/adresse/{myWhere}")]
        public List<adresse> GetByAdresse(string myWhere)
        {
            // Unlike the other text filters, this one matches a substring, so "rue" matches any
            // address text that contains it.
            return AdresseManager.Instance.GetByExpression(c => c.text.ToLower().Trim().Contains(myWhere.ToLower().Trim()));
        }
    }
}
