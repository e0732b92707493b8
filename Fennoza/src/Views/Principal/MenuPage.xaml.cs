/*
 * Builds the side menu of a master-detail layout from the stored user. The constructor reads the
 * user once, applies its logo and hex color, and picks one of two menu lists by profile. Selecting
 * an item acts on its id: id 0 deletes the stored user and swaps the main page for the login page,
 * while ids 1, 2 and 20 close the drawer and push a page onto the detail navigation stack.
 */
using Fennoza.DbLocal;
using Fennoza.Helpers;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Fennoza.Views.Principal{
	public partial class MenuPage : ContentPage {
		public ObservableCollection<Models.MenuLateral> ListMenuLateral;

		private DbContext db = new DbContext();

	public MenuPage() {
			InitializeComponent();
            Models.UsuarioModel u = db.GetUsuario();
            ImageLogo.Source = ImageConvert.ConvertToBase(u.Logo);
            this.BackgroundColor = Color.FromHex(u.Color);
            ListMenu.BackgroundColor = Color.FromHex(u.Color);
            // Perfil "2" gets the agenda and pending-calls menu; any other value, null included,
            // gets the request-call menu.
            if (u.Perfil=="2") PopulatingMenu(); else PopulatingMenuUsuario();
		}

        private void HandleItemSelected(object sender, SelectedItemChangedEventArgs e) 
        {
            try
            {
                // Clearing SelectedItem at the end of this handler raises the event again with
                // null, and this return ends that second call.
                if (e.SelectedItem == null) return;
                var item = (Models.MenuLateral)e.SelectedItem;
                if (item.id == 0)
                {
                    // Replacing MainPage drops the whole master-detail layout instead of pushing
                    // the login page on top of it.
                    db.DeleteUsuario();
                    Application.Current.MainPage = App.GetNavigationPage(new Session.LoginPage());
                }else if(item.id == 1)
                {
                    App.MasterPageDetail.IsPresented = false;
                    ((NavigationPage)App.MasterPageDetail.Detail).Navigation.PushAsync(new MiAgenda.MiAgendaPage());
                }else if (item.id == 2)
                {
                    App.MasterPageDetail.IsPresented = false;
                    ((NavigationPage)App.MasterPageDetail.Detail).Navigation.PushAsync(new VideoLlamada.LlamadaPendientePage());
                }
                else if (item.id == 20)
                {
                    App.MasterPageDetail.IsPresented = false;
                    ((NavigationPage)App.MasterPageDetail.Detail).Navigation.PushAsync(new VideoLlamada.SolicitarLlamadaPage());
                }
                ((ListView)sender).SelectedItem = null;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// These ids must match the branches in HandleItemSelected; an id with no branch only
        /// clears the selection.
        /// </summary>
        private void PopulatingMenu() {
            ListMenuLateral = new ObservableCollection<Models.MenuLateral>();
            ListMenuLateral.Add(new Models.MenuLateral { TitleMenu = "Agenda", ImageMenu = "turnos.png", id = 1 });
            ListMenuLateral.Add(new Models.MenuLateral { TitleMenu = "Llamadas pendientes", ImageMenu = "llamadas.png", id = 2 });
            ListMenuLateral.Add(new Models.MenuLateral { TitleMenu = "Cerrar Sesion", ImageMenu = "salir.png", id = 0 });
            // The collection is rebuilt and rebound on each call rather than cleared.
            ListMenu.ItemsSource = ListMenuLateral;
        }


        private void PopulatingMenuUsuario()
        {
            ListMenuLateral = new ObservableCollection<Models.MenuLateral>();
            ListMenuLateral.Add(new Models.MenuLateral { TitleMenu = "Solicitar llamada", ImageMenu = "doctor.png", id = 20 });
            ListMenuLateral.Add(new Models.MenuLateral { TitleMenu = "Cerrar Sesion", ImageMenu = "salir.png", id = 0 });
            ListMenu.ItemsSource = ListMenuLateral;
        }
	}
}
