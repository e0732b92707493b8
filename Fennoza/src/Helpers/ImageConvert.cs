/*
 * Turns a data-URI string into an ImageSource by decoding the Base64 text after "base64,"; null or
 * empty input returns null.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace Fennoza.Helpers
{
    public class ImageConvert
    {
        public static ImageSource ConvertToBase(string file)
        {

            ImageSource image = null;

            if (!string.IsNullOrEmpty(file))
            {

                //data:image/png;base64,
                string[] parts = System.Text.RegularExpressions.Regex.Split(file, "base64,");

                // The stream factory decodes again each time the image source opens it.
                image = ImageSource.FromStream(() => new MemoryStream(System.Convert.FromBase64String(parts[1])));
            }

            return image;

        }
    }
}
