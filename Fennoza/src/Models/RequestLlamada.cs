/*
 * Data holder for a call request: id, status code, message, status, token.
 */
namespace Fennoza.Models
{
    public class RequestLlamada
    {
        public  int idllamada { get; set; }
        public string status_code { get; set; }
        public string mensaje { get; set; }
        public int status { get; set; }
        public string token { get; set; }
    }

}
