/*
 * Lists the video calls waiting for the signed-in user's client, loading at once from the
 * constructor and again through the refresh command. A tap on a row hands that call to
 * IniciarLlamada. IniciarLlamada joins the call only after the server accepts it, then reloads the
 * list.
 */
using Fennoza.DbLocal;
using Fennoza.Dependency;
using Fennoza.Helpers;
using Fennoza.Models;
using Fennoza.Services;
using Fennoza.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Fennoza.ViewModels.MasterPrincipal.VideoLlamada
{
    public class LlamadaPendientePageViewModel : BindableBase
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

        ObservableCollection<Models.VideoLlamada> listLlamadas;
        public ObservableCollection<Models.VideoLlamada> ListLlamadas
        {
            get { return listLlamadas; }
            set { SetProperty(ref listLlamadas, value); }
        }
        #endregion

        #region Constructor

        public LlamadaPendientePageViewModel()
        {
            GetLlamadas();
            IsBusyCommand = new Command(GetLlamadas);
            ItemClickCommand = new Command<Models.VideoLlamada>(IniciarLlamada);
        }

        #endregion

        #region Methods

        async void GetLlamadas()
        {
            // IsBusy stays true for the whole request and drops once the outcome is shown, whether
            // the list loaded, was empty or failed.
            IsBusy = true;

            ListLlamadas = new ObservableCollection<Models.VideoLlamada>();

            var user = new DbContext().GetUsuario();

            var list = await new ServiceClient().GetListAllWithParam<List<Models.VideoLlamada>>(Configuration.BaseUrl, "pnl/fennoza/ws_videollamadas_pendientes?client=" + user.Client);

            // A null list is shown as a failure and an empty one as no data; both leave the
            // collection empty.
            if (list == null)
                App.MessageError("Intentelo mas tarde");
            else if (list.Count == 0)
                App.MessageError("No hay datos");
            else
                list.ForEach(ListLlamadas.Add);

            IsBusy = false;
        }

        // The professional opens a new video session, hands its id to the patient's request as its
        // token, and joins it.
        async void IniciarLlamada(Models.VideoLlamada llamada)
        {
            // The dialog is hidden right after the request and before either failure branch, so it
            // is down before any message or call appears.
            DependencyService.Get<IProgressDialog>().ProgressDialogShow();

            var user = new DbContext().GetUsuario();

            var token = VideoCallService.CreateSessionToken();

            // The token is escaped so that any &, = or + in it stays inside its own query value.
            var result = await new ServiceClient().GetListAllWithParam<RequestLlamada>(Configuration.BaseUrl, "pnl/fennoza/ws_videollamada_iniciar?client=" +
                                                                                        user.Client +
                                                                                        "&idvideollamada=" + llamada.idvideollamada +
                                                                                        "&token=" + Uri.EscapeDataString(token));

            DependencyService.Get<IProgressDialog>().ProgressDialogHide();

            if (result == null)
            {
                App.MessageError("Intentelo mas tarde");
                return;
            }

            // Any status other than the string "200" shows the server's own message, and the call
            // is not joined.
            if (result.status_code != "200")
            {
                App.MessageError(result.mensaje);
                return;
            }

            // Joins with the same token just sent to the server, then reloads so the list matches
            // the server's state after the start.
            VideoCallService.InitSessionVideoLlamada(token);
            GetLlamadas();
        }
        #endregion
    }
}
