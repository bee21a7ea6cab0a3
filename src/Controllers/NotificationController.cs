/*
 * Records and updates provider notifications tied to reservations, and sends a push message to the
 * providers that can take a new reservation. SendNotification filters the providers of the
 * reservation's service by the sex preferences on both sides. It stores one notification per
 * selected provider through AddNotification, then posts a single topic-condition message to the
 * configured web address. The read endpoints query NotificationManager, while the write endpoints
 * open their own TorvoTroEF context for each call.
 */
using TorvoTro.Manager;
using TorvoTro.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace TorvoTro.Controllers
{
    public class NotificationController : ApiController
    {

        #region Messages and Variables Declaration

        /// <summary>
        /// Sentinel preference value that matches any sex when providers are filtered in
        /// SendNotification.
        /// </summary>
        private string msg001 = "INDIFFERENT";
        private string msg002 = "Impossible d'enregistrer cette notification!...";
        private string msg003 = "Impossible de mettre à jour cette notification!...";
        private string msg004 = "Notification inexistante!...";
        string serverKey = "YOUR_FCM_SERVER_KEY";
        string senderId = "YOUR_FCM_SENDER_ID";
        /// <summary>
        /// Push endpoint URL, read from the "webAddr" application setting each time a controller
        /// instance is created.
        /// </summary>
        string webAddr = System.Configuration.ConfigurationManager.AppSettings["webAddr"];
        #endregion


        [HttpGet]
        [Route("api/notification/all/{PrestataireID}")]
        public List<notification> GetNotificationFlag(int PrestataireID)
        {

            // Returns every notification for the provider, whatever its response state.
            return NotificationManager.Instance.GetByExpression(c => c.id_prestataire == PrestataireID);

        }

        [HttpGet]
        [Route("api/notification/pending/{PrestataireID}/{OperationFlag}")]
        public List<notification> GetNotificationPending(int PrestataireID, int OperationFlag)
        {
            // A negative flag returns null instead of a list, which the client receives as an
            // empty body rather than an error.
            if(OperationFlag < 0)
            {
                return null;
            }

            // The flag is matched exactly against the stored reponse, so 0 selects notifications
            // that AddNotification created and UpdateNotification has not yet changed.
            return NotificationManager.Instance.GetByExpressionPending(c => c.id_prestataire == PrestataireID && c.reponse == OperationFlag);

        }



        [Route("api/notification/add")]
        [HttpPost]
        public HttpResponseMessage AddNotification([FromBody] notification n)
        {
            #region initiating data
            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    // Missing ids are normalised to 0, so that the check below treats null and 0
                    // the same way.
                    n.id_prestataire  = ((n.id_prestataire == null) ? 0 : n.id_prestataire);
                    n.id_reservation  = ((n.id_reservation == null) ? 0 : n.id_reservation);
                    // New notifications always start unanswered and dated today with no time part,
                    // whatever the client sent.
                    n.reponse = 0;
                    n.date_creation = DateTime.Today;

                    // A notification must name both a provider and a reservation. Otherwise
                    // nothing is saved and a 400 with msg002 is returned.
                    if (n.id_prestataire == 0 || n.id_reservation == 0)
                    {
                        HttpResponseMessage response0 = Request.CreateResponse(HttpStatusCode.BadRequest, msg002);
                        response0.Headers.Location = new Uri(Request.RequestUri + n.id.ToString());
                        return response0;
                    }


                    db.notification.Add(n);
                    db.SaveChanges();

                    #region Check validation
                    HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.Created, n);
                    // The generated id is appended directly to the request URI to form the
                    // Location header. It is only known after SaveChanges.
                    response.Headers.Location = new Uri(Request.RequestUri + n.id.ToString());
                    return response;
                    #endregion
                }
                catch
                {
                    // Any failure during save, such as a constraint error, is reported as a 400
                    // with the generic msg002 text.
                    HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.BadRequest, msg002);
                    response.Headers.Location = new Uri(Request.RequestUri + n.id.ToString());
                    return response;
                }
            }
            #endregion

        }

        /// <summary>
        /// Only id_prestataire and reponse are copied from the body, and every other stored field
        /// stays unchanged.
        /// </summary>
        [HttpPut]
        [Route("api/notification/update/{ID}")]
        public HttpResponseMessage UpdateNotification([FromBody] notification n, int ID)
        {
            TorvoTroEF db = new TorvoTroEF();

            try
            {

                // Turning off proxies and lazy loading makes n2 a plain entity, so it can be
                // serialised in the OK response without pulling in related records.
                db.Configuration.ProxyCreationEnabled = false;
                db.Configuration.LazyLoadingEnabled = false;

                notification n2 = db.notification.FirstOrDefault(e => e.id == ID);
                #region Check validation
                if (n2 == null)
                {
                    return Request.CreateErrorResponse(HttpStatusCode.NotFound, msg004);
                }
                #endregion

                n2.id_prestataire   = n.id_prestataire;
                // A provider id of 0 is stored as null, which detaches the notification from any
                // provider.
                if (n2.id_prestataire == 0)
                {
                    n2.id_prestataire = null;
                }
                // A missing response value resets the notification to 0, the same state
                // AddNotification gives a new record.
                n2.reponse          = ((n.reponse == null) ? 0 : n.reponse);
                                      
                db.SaveChanges();

                return Request.CreateResponse(HttpStatusCode.OK, n2);
            }
            catch
            {

                HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.BadRequest, msg003);
                response.Headers.Location = new Uri(Request.RequestUri + n.id.ToString());
                return response;
            }
            finally
            {
                db.Dispose();
            }


        }

        #region FCM Function
        [Route("api/sendnotification")]
        [HttpPost]
        public string SendNotification([FromBody]reservation r)
        {
            using (TorvoTroEF db = new TorvoTroEF())
            {
                try
                {
                    var result = "";


                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(webAddr);

                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Headers.Add(string.Format("Authorization: key={0}", serverKey));
                    httpWebRequest.Headers.Add(string.Format("Sender: id={0}", senderId));
                    httpWebRequest.Method = "POST";

                    user client  = UserManager.Instance.GetByExpression(x => x.id == r.id_client);

                    List<prestataire> prestataires = PrestataireManager.Instance.GetPrestataireByService(u => u.id_service == r.service_id);

                    
                    // A provider is kept only when both sides accept each other. The provider's
                    // sexe_client must be INDIFFERENT or equal the client's sex, and the
                    // reservation's sexe_prestataire must be INDIFFERENT or equal the provider's
                    // sex. Comparisons are trimmed and upper-cased.
                    List<prestataire> presta = prestataires.Where(p => 
                                                            (p.sexe_client.Trim().ToUpper() == msg001 || p.sexe_client.Trim().ToUpper() == client.sexe.Trim().ToUpper())
                                                            &&
                                                            (r.sexe_prestataire.Trim().ToUpper() == msg001 || r.sexe_prestataire.Trim().ToUpper() == p.sexe_prestataire.Trim().ToUpper())
                                                            ).ToList();

                    var quote = "";
                    int cptPrest = presta.Count;
                    int cpt = 1;

                    // Each kept provider first gets a stored notification. Its id is then added to
                    // a topic condition joined with "||" and no separator after the last one. For
                    // ids 4, 7 and 9 this gives "'4' in topics || '7' in topics || '9' in topics
                    // ".
                    foreach(prestataire prest in presta)
                    {
                        notification n = new notification { id_prestataire = prest.id, id_reservation = r.id };
                        // The response from AddNotification is discarded, so a provider whose
                        // record fails to save is still included in the push condition.
                        AddNotification(n);
                        if (cpt != cptPrest)
                        {
                            quote += "'" + prest.id + "' in topics || ";
                        }
                        else
                        {
                            quote += "'" + prest.id + "' in topics ";
                        }
                        cpt++;
                    }

                    // One message goes to every device subscribed to any of the listed provider
                    // topics, rather than one request per provider.
                    var option = new
                    {
                        condition = quote,
                        notification = new
                        {
                            body = "Un client vient de faire une réservation ! Tapez pour plus de détails... ",
                            title = "Réservation en attente ! "
                        }
                    };

                    var serializer = new JavaScriptSerializer();
                    // The JSON body has to be written and the writer closed before GetResponse is
                    // called, which sends the request.
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        string json = serializer.Serialize(option);
                        streamWriter.Write(json);
                        streamWriter.Flush();
                    }

                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        result = streamReader.ReadToEnd();
                    }

                    return result;
                }
                catch
                {
                    // Any failure, from lookup, filtering, storing or the HTTP call, returns null
                    // instead of the push service's response text.
                    return null;

                }
                finally
                {
                    db.Dispose();
                }
            }
        }
        #endregion
    }
}
