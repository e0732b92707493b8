/*
 * Shared application object. Its constructor shows the login page when the local database holds no
 * user, and otherwise shows the menu page for that user. GetMainPage builds that menu page and
 * keeps it in a static property, so view models can push pages onto its detail navigation. The two
 * message helpers show alerts on whatever page is current.
 */
using Fennoza.DbLocal;
using Fennoza.Models;
using Fennoza.Views.Principal;
using Fennoza.Views.Principal.MiAgenda;
using Fennoza.Views.Principal.VideoLlamada;
using Fennoza.Views.Session;
using Xamarin.Forms;

namespace Fennoza
{
    public class App : Application
    {
        public static MasterDetailPage MasterPageDetail { get; set; }

        public App()
        {
            var user = new DbContext().GetUsuario();
            MainPage = user == null ? GetNavigationPage(new LoginPage()) : GetMainPage(user);
        }

        // Perfil "2" (professional) starts on the agenda; any other user on the call request.
        public static Page GetMainPage(UsuarioModel user)
        {
            MasterPageDetail = new MasterDetailPage
            {
                Master = new MenuPage(),
                Detail = GetNavigationPage(user.Perfil == "2" ? (Page)new MiAgendaPage() : new SolicitarLlamadaPage())
            };
            return MasterPageDetail;
        }

        public static NavigationPage GetNavigationPage(Page page)
        {
            return new NavigationPage(page);
        }

        public static void MessageError(string message)
        {
            // The alert's task is not awaited, so the caller goes on at once while the alert
            // shows.
            Current.MainPage.DisplayAlert("Error", message, "Aceptar");
        }

        public static void MessageSuccess(string message)
        {
            Current.MainPage.DisplayAlert("Fennoza", message, "Aceptar");
        }
    }
}
