// Stand-in for Firebase Cloud Messaging's legacy HTTP send endpoint (POST /fcm/send), which
// can't be reached from here. It listens on 127.0.0.1 (port from the first argument, else 8091),
// answers 401 to a request without an "Authorization: key=..." header, prints each message it
// receives and answers it with a new message_id. It holds no device registration, so a message
// whose "to" is not a "/topics/..." name is answered as sent to an unknown registration token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace Fcm
{
    public static class Program
    {
        private static long messageId = DateTime.UtcNow.Ticks;

        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8091") + "/fcm/send/");
            listener.Start();
            Console.WriteLine("FCM stand-in listening on " + string.Join(" ", listener.Prefixes));
            while (true)
            {
                var context = listener.GetContext();
                var response = context.Response;
                int status;
                var answer = Answer(context.Request, out status);
                response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(answer);
                response.ContentType = "application/json";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
        }

        private static string Answer(HttpListenerRequest request, out int status)
        {
            var key = request.Headers["Authorization"];
            if (request.HttpMethod != "POST")
            {
                status = 405;
                return "{\"error\":\"POST only\"}";
            }
            // Any non-empty key is accepted here, unlike FCM, which answers 401 to a server key it
            // does not recognise.
            if (key == null || !key.StartsWith("key=") || key.Length == 4)
            {
                status = 401;
                return "{\"error\":\"Unauthorized\"}";
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            Dictionary<string, object> message;
            try
            {
                message = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
            }
            catch (ArgumentException)
            {
                status = 400;
                return "{\"error\":\"InvalidJson\"}";
            }
            Console.WriteLine("message: " + body);
            status = 200;
            object to;
            if (message != null && message.TryGetValue("to", out to) && !("" + to).StartsWith("/topics/"))
            {
                return "{\"success\":0,\"failure\":1,\"results\":[{\"error\":\"InvalidRegistration\"}]}";
            }
            return "{\"message_id\":" + ++messageId + "}";
        }
    }
}
