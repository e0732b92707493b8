/*
 * One measurement row of a visit, read from JSON. Valor and Observaciones are URL-escaped when the
 * row is saved.
 */
using Newtonsoft.Json;

namespace Fennoza.Models
{
    public class MisMedicionesModel
    {

        [JsonProperty("incidencia")]
        public string Incidencia { get; set; }

        [JsonProperty("medicion")]
        public string Medicion { get; set; }

        [JsonProperty("medicion_descripcion")]
        public string Medicion_descripcion { get; set; }

        [JsonProperty("valor")]
        public string Valor { get; set; }

        [JsonProperty("observaciones")]
        public string Observaciones { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// The measurements view model overwrites this after loading, using the agenda status.
        /// </summary>
        [JsonProperty("isEnabled")]
        public bool IsEnabled { get; set; }

    }
}
