using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Fennoza.Backend;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fennoza.Tests
{
    // One test's phone, with storage of its own, and a web-service stand-in seeded from data.json.
    public sealed class AppRun : IDisposable
    {
        public readonly Store Store = Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json"));
        readonly WebApplication web;
        readonly StringWriter output = new StringWriter();
        string screen = "";
        Phone.Phone phone;

        public AppRun()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            web = WebService.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }, Store);
            // Off the phone's main thread, whose queue runs only while the phone waits.
            Task.Run(() => web.StartAsync()).Wait();
            Environment.SetEnvironmentVariable("FENNOZA_BASEURL", web.Urls.First());
        }

        // Launches the app anew, as the phone's launcher does.
        public string Start()
        {
            phone = new Phone.Phone(output);
            return Take();
        }

        public string Do(params string[] lines)
        {
            foreach (var line in lines)
                phone.Do(line);
            return Take();
        }

        public string SignIn(string usuario) => Do("type 1 " + usuario, "type 2 1234", "tap 3");

        // The number the screen gives to what shows this text, or to the row that holds it.
        public int N(string text) =>
            int.Parse(Regex.Matches(screen.Substring(0, screen.IndexOf(text) + 1), @"\[(\d+)\]").Last().Groups[1].Value);

        public void WebServiceDown() => Environment.SetEnvironmentVariable("FENNOZA_BASEURL", "http://127.0.0.1:1");

        string Take()
        {
            var text = output.ToString();
            output.GetStringBuilder().Clear();
            screen = text.Substring(text.LastIndexOf("== ", StringComparison.Ordinal));
            return text;
        }

        public void Dispose() => Task.Run(() => web.StopAsync()).Wait();
    }
}
