/*
 * Plain side-menu entry: numeric id, title text and image string.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Fennoza.Models
{
    public class MenuLateral
    {
        public int id { get; set; }

        public string TitleMenu { get; set; }

        public string ImageMenu { get; set; }
    }

}
