using Fennoza.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using OpenTokSDK;
using Xamarin.Forms.OpenTok.Service;

namespace Fennoza.Services
{
    public class ServiceClient
    {

        public async Task<T> GetListAllWithParam<T>(string BaseUrl, string where)
        {
            try
            {
                if (string.IsNullOrEmpty(where))
                {
                    System.Console.WriteLine("where empty");
                    return default(T);
                }

                //Configurar el cliente HTTP
                using (HttpClient _client = new HttpClient())
                {
                    _client.BaseAddress = new Uri(BaseUrl);
                    //Llamar al servicio Web
                    var result = await _client.GetAsync(where);

                    if (result.StatusCode == HttpStatusCode.OK)
                    {
                        return JsonConvert.DeserializeObject<T>(await result.Content.ReadAsStringAsync());
                    }
                }

            }
            catch (Exception e)
            {

            }

            return default(T);
        }

        
    }

    /// <summary>
    /// Servicio de video llamadas, para llamar al servicio del Cliente especifico.
    /// </summary>
    public static class VideoCallService
    {

        private static string ApiKey = "00000000";
        private static string ApiSecret = "YOUR_OPENTOK_API_SECRET";

        /// <summary>
        /// Método para generar un código de sesión de video llamada
        /// </summary>
        public static string CreateSessionToken()
        {
            var openTok = new OpenTok(Convert.ToInt32(ApiKey), ApiSecret);
            var session = openTok.CreateSession("", MediaMode.ROUTED, ArchiveMode.MANUAL);

            return session.Id;
        }

        /// <summary>
        /// Método para generar el código de llamada del usuario
        /// </summary>
        static string CreateUserToken(string token)
        {
            var openTok = new OpenTok(Convert.ToInt32(ApiKey), ApiSecret);
            return openTok.GenerateToken(sessionId: token, role: Role.MODERATOR);
        }

        /// <summary>
        /// Método para agregar los datos de conexión y llamar a la sala de video llamada
        /// </summary>
        public static bool InitSessionVideoLlamada(string sessionId)
        {
            var tokOpenService = CrossOpenTok.Current;
            tokOpenService.ApiKey = ApiKey;
            tokOpenService.SessionId = sessionId;
            tokOpenService.UserToken = CreateUserToken(sessionId);


            if (!tokOpenService.CheckPermissions())
            {
                return false;
            }

            return tokOpenService.TryStartSession();
        }
    }
}
