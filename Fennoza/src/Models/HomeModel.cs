/*
 * Home item read from JSON. ImagenConvert is skipped by Json.NET and holds the decoded image for
 * display.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Fennoza.Models
{
    public class HomeModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("titulo")]
        public string Titulo { get; set; }

        [JsonProperty("imagen")]
        public string Imagen { get; set; }

        [JsonIgnore]
        public ImageSource ImagenConvert { get; set; }

    }
}
