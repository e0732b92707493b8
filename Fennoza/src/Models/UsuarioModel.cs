/*
 * The signed-in user, both as ws_login returns it in JSON and as the single row DbContext stores,
 * keyed by the Usuario value.
 */
using Newtonsoft.Json;
using SQLite;

namespace Fennoza.Models
{
    public class UsuarioModel
    {
        [PrimaryKey]
        [JsonProperty("usuario")]
        public string Usuario { get; set; }

        [JsonProperty("client")]
        public string Client { get; set; }

        [JsonProperty("perfil")]
        public string Perfil { get; set; }

        [JsonProperty("logo")]
        public string Logo { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }
    }
}
