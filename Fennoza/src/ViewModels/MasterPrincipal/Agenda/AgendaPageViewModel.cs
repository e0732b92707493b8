/*
 * Loads the signed-in user's agenda entries from ws_agenda into a bound list. The constructor
 * starts a first load at once, and the refresh command reruns the same load. Tapping an entry
 * pushes MisMedicionesPage for it onto the detail navigation page that App.GetMainPage built. The
 * user is read from the local database on each load to build the query.
 */
using Fennoza.DbLocal;
using Fennoza.Helpers;
using Fennoza.Models;
using Fennoza.Services;
using Fennoza.ViewModels.Base;
using Fennoza.Views.Principal.MiAgenda;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Fennoza.ViewModels.MasterPrincipal.Agenda
{
    public class AgendaPageViewModel : BindableBase
    {
        #region Properties

        public ICommand IsBusyCommand { get; set; }

        public ICommand ItemClickCommand { get; set; }

        bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        ObservableCollection<AgendaModel> listReservas;
        public ObservableCollection<AgendaModel> ListReservas
        {
            get { return listReservas; }
            set { SetProperty(ref listReservas, value); }
        }
        #endregion

        #region Constructor

        public AgendaPageViewModel()
        {
            GetAgenda();
            IsBusyCommand = new Command(GetAgenda);
            // The cast holds only while Detail is the NavigationPage that App.GetMainPage set.
            ItemClickCommand = new Command<AgendaModel>((agenda) =>
                ((NavigationPage)App.MasterPageDetail.Detail).Navigation.PushAsync(new MisMedicionesPage(agenda)));
        }

        #endregion

        #region Methods

        async void GetAgenda()
        {
            IsBusy = true;

            // A new empty collection replaces the old one before the request, so the previous rows
            // vanish at once and the list stays empty on failure.
            ListReservas = new ObservableCollection<AgendaModel>();

            var user = new DbContext().GetUsuario();

            var url = "pnl/fennoza/ws_agenda?client=" + user.Client + "&usuario=" + user.Usuario;

            var listAgenda = await new ServiceClient().GetListAllWithParam<List<AgendaModel>>(Configuration.BaseUrl, url);

            if (listAgenda == null)
                App.MessageError("Intentelo mas tarde");
            else if (listAgenda.Count == 0)
                App.MessageError("No hay datos");
            else
                listAgenda.ForEach(ListReservas.Add);

            IsBusy = false;
        }
        #endregion
    }
}
