/*
 * Data holder for one video call record. fecha is a DateTime, idvideollamada and status are
 * integers, and the rest are strings.
 */
using Newtonsoft.Json;
using System;

namespace Fennoza.Models
{
    public class VideoLlamada
    {
        public int idvideollamada { get; set; }
        public string cliente { get; set; }

        public string sede { get; set; }

        public DateTime fecha { get; set; }

        public string socio { get; set; }

        public string ayn { get; set; }

        public string token { get; set; }
        public string player { get; set; }

        public int status { get; set; }


    }

  
}
