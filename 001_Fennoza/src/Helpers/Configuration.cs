namespace Fennoza.Helpers
{
    public class Configuration
    {
        public static string BaseUrl = "http://api.example";
    }
}
