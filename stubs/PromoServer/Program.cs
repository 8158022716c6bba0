// Stand-in for the cross-promo server: the real one is not here. It listens on 127.0.0.1 and serves
// the promos of a JSON file, read again for each request, with their images beside it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CrossPromo;
using Newtonsoft.Json;
using UnityEngine;

namespace PromoServer
{
    public static class Program
    {
        /// <summary>
        /// PromoServer PORT [PROMOS_FILE]; the promos file defaults to promos.json beside the program.
        /// </summary>
        public static void Main(string[] args)
        {
            var promosFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "promos.json");
            Start(int.Parse(args[0]), promosFile);
            Console.WriteLine($"Promo server on http://127.0.0.1:{args[0]}/ serving {promosFile}; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string promosFile)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Answer(listener.GetContext(), promosFile);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>
        /// requestpromo: 204 with no promo for the language, 202 when the client has that promo
        /// already, else 200 with it. registerclick: 200, and the click is printed.
        /// </summary>
        private static void Answer(HttpListenerContext context, string promosFile)
        {
            var request = JsonConvert.DeserializeObject<InstanceInfo>(new StreamReader(context.Request.InputStream).ReadToEnd());
            var path = context.Request.Url.AbsolutePath;
            if (path.EndsWith("/registerclick/"))
            {
                Console.WriteLine($"Click on promo {request.PromoId} from {request.ProjectId}");
                Reply(context, 200, null);
            }
            else if (path.EndsWith("/requestpromo/"))
            {
                var promo = JsonConvert.DeserializeObject<Promo[]>(File.ReadAllText(promosFile)).FirstOrDefault(candidate => candidate.Language == request.Language);
                if (promo == null)
                {
                    Reply(context, 204, null);
                }
                else if (promo.PromoId == request.PromoId)
                {
                    Reply(context, 202, null);
                }
                else
                {
                    var image = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(promosFile), promo.Image));
                    Reply(context, 200, JsonConvert.SerializeObject(new PromoResponse
                    {
                        ImageData = image,
                        ImageDataSize = image.Length,
                        PromoId = promo.PromoId,
                        PromoText = promo.PromoText,
                        ButtonText = promo.ButtonText,
                        PromoLink = promo.PromoLink,
                    }));
                }
            }
            else
            {
                Reply(context, 404, null);
            }
        }

        private static void Reply(HttpListenerContext context, int statusCode, string json)
        {
            context.Response.StatusCode = statusCode;
            if (json != null)
            {
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(json));
            }
            context.Response.Close();
        }

        private sealed class Promo
        {
            public SystemLanguage Language { get; set; }
            public int PromoId { get; set; }
            public string PromoText { get; set; }
            public string ButtonText { get; set; }
            public string PromoLink { get; set; }
            /// <summary>
            /// The image file, relative to the promos file.
            /// </summary>
            public string Image { get; set; }
        }
    }
}
