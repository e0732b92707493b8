namespace Fennoza.Helpers
{
    public class Configuration
    {
        // FENNOZA_BASEURL, when set, points the app at another web service.
        public static string BaseUrl => System.Environment.GetEnvironmentVariable("FENNOZA_BASEURL") ?? "http://api.example";
    }
}
