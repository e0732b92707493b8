/*
 * Checks sign-in, the remembered session, the menu each perfil gets, and the NumberValidate
 * behavior. Calling Start again on the same AppRun relaunches the app over the same storage, so
 * whether the user is remembered shows in the first page: "== Fennoza ==" is the login.
 */
using System.Linq;
using Fennoza.Behaviors;
using Xamarin.Forms;
using Xunit;

namespace Fennoza.Tests
{
    public class SessionTests
    {
        [Fact]
        public void StartShowsLoginThenTheStoredUsersMainPage()
        {
            using var run = new AppRun();
            Assert.Contains("== Fennoza ==", run.Start());

            Assert.Contains("== Mi agenda ==", run.SignIn("medico"));
            Assert.Contains("== Mi agenda ==", run.Start());
        }

        [Fact]
        public void SignInRefusesAnEmptyFieldAndAWrongClave()
        {
            using var run = new AppRun();
            run.Start();

            // Only usuario is typed, leaving the clave empty.
            Assert.Contains("[ALERT] Error: Ingrese usuario y clave", run.Do("type 1 medico", "tap 3"));
            // The usuario typed before is still in field 1, so only the clave is wrong.
            Assert.Contains("[ALERT] Error: Usuario o clave incorrectos", run.Do("type 2 9999", "tap 3"));
            // Failed sign-ins store no user, so a relaunch still shows login.
            Assert.Contains("== Fennoza ==", run.Start());
        }

        [Theory]
        [InlineData("medico", "#008283", "Mi agenda", new[] { "Agenda", "Llamadas pendientes", "Cerrar Sesion" })]
        [InlineData("paciente", "#3F51B5", "Solicitar Llamada", new[] { "Solicitar llamada", "Cerrar Sesion" })]
        public void MenuFollowsThePerfil(string usuario, string color, string firstPage, string[] items)
        {
            using var run = new AppRun();
            run.Start();
            Assert.Contains("== " + firstPage + " ==", run.SignIn(usuario));

            var menu = run.Do("menu");

            // Menu items are the lines indented by two spaces, compared in order.
            Assert.Equal(items, menu.Split('\n').Where(l => l.StartsWith("  ")).Select(l => l.Trim()));
            // App.MasterPageDetail is read through the type and reflects the latest sign-in.
            Assert.Equal(Color.FromHex(color), App.MasterPageDetail.Master.BackgroundColor);
        }

        [Fact]
        public void CerrarSesionForgetsTheUser()
        {
            using var run = new AppRun();
            run.Start();
            run.SignIn("paciente");
            run.Do("menu");

            Assert.Contains("== Fennoza ==", run.Do("tap " + run.N("Cerrar Sesion")));
            Assert.Contains("== Fennoza ==", run.Start());
        }

        [Fact]
        public void NumberValidateMarksAllButDigits()
        {
            // Needs no AppRun: the behavior is tested on a bare Entry.
            var entry = new Entry();
            entry.Behaviors.Add(new NumberValidate());

            entry.Text = "120";
            Assert.Equal(Color.White, entry.TextColor);
            entry.Text = "12a";
            Assert.Equal(Color.Red, entry.TextColor);
        }
    }
}
