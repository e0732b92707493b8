/*
 * Drives the patient's single request button from the server's video call state.
 * CheckSolicitudLlamada reads the current state. The button command, depending on that state,
 * joins the started call or sends a request or a cancel. Every server answer goes through
 * SetLlamada, which keeps the returned call and moves the button state to its status.
 */
using Fennoza.DbLocal;
using Fennoza.Dependency;
using Fennoza.Helpers;
using Fennoza.Models;
using Fennoza.Services;
using Fennoza.ViewModels.Base;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Fennoza.ViewModels.MasterPrincipal.VideoLlamada
{
    public class SolicitarLlamadaPageViewModel : BindableBase
    {
        #region Properties

        /// <summary>
        /// The last call the server accepted; its id is used to cancel and its token to join.
        /// </summary>
        RequestLlamada _llamada;

        public ICommand RequestVideoCallCommand { get; set; }

        // The patient's request status: 0 none (request), 1 waiting (cancel), 2 started (join).
        int typeButton;
        public int TypeButton
        {
            get { return typeButton; }
            set { SetProperty(ref typeButton, value); }
        }
        #endregion

        #region Constructor

        public SolicitarLlamadaPageViewModel()
        {
            RequestVideoCallCommand = new Command(RequestVideoCallCommandExecuted);
        }

        #endregion

        #region Methods

        public async Task CheckSolicitudLlamada()
        {
            var user = new DbContext().GetUsuario();

            var result = await new ServiceClient().GetListAllWithParam<RequestLlamada>(Configuration.BaseUrl, "pnl/fennoza/ws_videollamada_estado?client=" +
                                                                                        user.Client + "&usuario=" + user.Usuario);
            SetLlamada(result);
        }

        async void RequestVideoCallCommandExecuted()
        {
            // Joining needs no server round trip: the token kept from the last answer is enough.
            if (TypeButton == 2)
            {
                VideoCallService.InitSessionVideoLlamada(_llamada.token);
                return;
            }

            DependencyService.Get<IProgressDialog>().ProgressDialogShow();

            var user = new DbContext().GetUsuario();

            // Only state 0 sends a new request; any other state reaching here, normally 1, cancels
            // the kept call.
            string url = TypeButton == 0
                ? "pnl/fennoza/ws_videollamada_solicitar?client=" + user.Client + "&usuario=" + user.Usuario
                : "pnl/fennoza/ws_videollamada_cancelar?client=" + user.Client + "&idllamada=" + _llamada.idllamada;

            var result = await new ServiceClient().GetListAllWithParam<RequestLlamada>(Configuration.BaseUrl, url);

            DependencyService.Get<IProgressDialog>().ProgressDialogHide();

            SetLlamada(result);
        }

        void SetLlamada(RequestLlamada result)
        {
            // On any failure the kept call and button state stay as they were, so the button still
            // offers the previous action.
            if (result == null)
            {
                App.MessageError("Intentelo mas tarde");
                return;
            }

            if (result.status_code != "200")
            {
                App.MessageError(result.mensaje);
                return;
            }

            _llamada = result;
            TypeButton = result.status;
        }
        #endregion
    }
}
