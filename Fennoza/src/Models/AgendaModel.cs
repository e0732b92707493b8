/*
 * One agenda visit as read by Json.NET, with each property mapped to a lowercase JSON key. Every
 * value, status and color included, is kept as a string.
 */
using Newtonsoft.Json;

namespace Fennoza.Models
{
    public class AgendaModel
    {

        [JsonProperty("hora")]
        public string Hora { get; set; }
        [JsonProperty("socio")]
        public string Socio { get; set; }

        [JsonProperty("nombre")]
        public string Nombre { get; set; }

        [JsonProperty("direccion")]
        public string Direccion { get; set; }

        /// <summary>
        /// Sent as the incidencia query value when measurements are loaded, saved or closed.
        /// </summary>
        [JsonProperty("incidencia")]
        public string Incidencia { get; set; }

        [JsonProperty("practica")]
        public string Practica { get; set; }

        /// <summary>
        /// "1" or "2" makes the measurements page load read-only.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }
        
    }
}
