/*
 * Drives a page that lists one agenda visit's measurements. The constructor loads them from the
 * web service, and commands save one measurement or close the visit. Each request takes the client
 * from the locally stored user and the incidencia from the agenda passed in. IsEnabled is set from
 * the agenda status on load and cleared after a successful save or close. Replies parse as
 * ResponseMessage, and only status_code 200 counts as success.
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
using Newtonsoft.Json;
using System.Net.Http;

namespace Fennoza.ViewModels.MasterPrincipal.Agenda
{
    public class MisMedicionesPageViewModel : BindableBase
    {
        #region Properties

        AgendaModel _agenda;

        public ICommand IsBusyCommand { get; set; }

        /// <summary>
        /// Each get builds a new Command and the setter ignores assignments. This sends status "2",
        /// while CierraVisitaCommand sends "1".
        /// </summary>
        public ICommand InternadoCommand
        {
            get
            {
                return new Command<object>((item) =>
                {
                    CierraVisitaCommandExecuted("2");
                });
            }
            set
            {
            }
        }

        public ICommand CierraVisitaCommand
        {
            get
            {
                return new Command<object>((item) =>
                {
                    CierraVisitaCommandExecuted("1");
                });
            }
            set
            {
            }
        }

        /// <summary>
        /// The parameter is cast with as, so anything that is not a MisMedicionesModel arrives as
        /// null.
        /// </summary>
        public ICommand GuardarMedicionesCommand
        {
            get
            {
                return new Command<object>((item) =>
                {
                    GuardarMedicionesCommandExecuted(item as MisMedicionesModel);
                });
            }
            set
            {
            }
        }

        public ICommand ItemClickCommand
        {
            get
            {
                return new Command<object>((item) => {
                    
                });
            }

        }

        bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(ref isEnabled, value); }
        }

        ObservableCollection<MisMedicionesModel> listSubPlan;
        public ObservableCollection<MisMedicionesModel> ListSubPlan
        {
            get { return listSubPlan; }
            set { SetProperty(ref listSubPlan, value); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The load starts here without being awaited, and IsBusyCommand reruns the same load.
        /// </summary>
        public MisMedicionesPageViewModel(AgendaModel agenda)
        {
            _agenda = agenda;

            GetSubPlanUser();
            IsBusyCommand = new Command(GetSubPlanUser);
        }

        #endregion

        #region Methods

        /// <summary>
        /// ListSubPlan is replaced first, so a reload clears old rows even if the request then
        /// fails.
        /// </summary>
        async void GetSubPlanUser()
        {
            IsBusy = true;

            ListSubPlan = new ObservableCollection<MisMedicionesModel>();

            var user = new DbContext().GetUsuario();

            // For Client "C1" and Incidencia "55" this gives
            // pnl/fennoza/ws_practicas_mediciones?client=C1&incidencia=55, resolved against
            // Configuration.BaseUrl.
            var url = "pnl/fennoza/ws_practicas_mediciones?client=" + user.Client + "&incidencia=" + _agenda.Incidencia;

            // Null comes back on a non-200 reply or any exception, which leads to the retry
            // message below.
            var listMediciones = await new ServiceClient().GetListAllWithParam<List<MisMedicionesModel>>(Configuration.BaseUrl, url);

            // Matches the status values the close commands send, so a closed visit loads
            // read-only.
            if(_agenda.Status == "1" || _agenda.Status == "2")
            {
                IsEnabled = false;
            }
            else
            {
                IsEnabled = true;
            }

            if (listMediciones != null)
            {
                if (listMediciones.Count > 0)
                {
                    foreach (MisMedicionesModel medicion in listMediciones)
                    {
                        medicion.IsEnabled = IsEnabled;
                        ListSubPlan.Add(medicion);
                        
                    }
                }
                else
                {
                    // An empty list reports no data, while a null result asks to retry later.
                    App.MessageError("No hay datos");
                }
            }
            else
            {
                App.MessageError("Intentelo mas tarde");
            }

            IsBusy = false;
        }

        void OnTapSelectedSubPlan(MisMedicionesModel SelectedSubPlan)
        {
            try
            {
                if (SelectedSubPlan == null)
                    return;

                App.MasterPageDetail.IsPresented = false;
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Locks the page and shows success only when the reply's status_code is 200.
        /// </summary>
        private async void CierraVisitaCommandExecuted(string status)
        {
            try
            {
                DependencyService.Get<IProgressDialog>().ProgressDialogShow();

                var user = new DbContext().GetUsuario();

                var result = await new ServiceClient().GetListAllWithParam<ResponseMessage>(Configuration.BaseUrl, "pnl/fennoza/ws_practicas_mediciones_close?client=" +
                                                                             user.Client + 
                                                                             "&incidencia=" + _agenda.Incidencia +
                                                                             "&status=" + status);

                DependencyService.Get<IProgressDialog>().ProgressDialogHide();

                if (result != null && result.StatusCode == 200)
                {
                    // Only the page flag changes; rows already loaded keep their own IsEnabled.
                    IsEnabled = false;
                    App.MessageSuccess("Visita cerrada correctamente");
                    return;
                }

                App.MessageError("Error al cerrar la visita, intente nuevamente");
            }
            catch (Exception e)
            {
               
            }
        }

        /// <summary>
        /// Valor and Observaciones are escaped, with null treated as empty, so a Valor of "12 5" is
        /// sent as valores=12%205.
        /// </summary>
        private async void GuardarMedicionesCommandExecuted(MisMedicionesModel selected)
        {
            try
            {
                DependencyService.Get<IProgressDialog>().ProgressDialogShow();

                var user = new DbContext().GetUsuario();

                string url = "pnl/fennoza/ws_practicas_mediciones_update?client=" +
                                user.Client +
                                "&incidencia=" + _agenda.Incidencia +
                                "&medicion=" + selected.Medicion +
                                "&valores=" + Uri.EscapeDataString(selected.Valor ?? string.Empty) +
                                "&comentarios=" + Uri.EscapeDataString(selected.Observaciones ?? string.Empty);

                var result = await new ServiceClient().GetListAllWithParam<ResponseMessage>(Configuration.BaseUrl, url);

                DependencyService.Get<IProgressDialog>().ProgressDialogHide();

                if (result != null && result.StatusCode == 200)
                {
                    // A successful save disables the whole page, not just this row, and shows no
                    // message.
                    IsEnabled = false;
                    return;
                }

                // Shows the server's mensaje when a reply was parsed, and otherwise a generic
                // retry text.
                App.MessageError(result?.Mensaje ?? "Intentelo mas tarde");
            }
            catch (Exception e)
            {

            }
        }
        #endregion
    }

    /// <summary>
    /// Reply shape for the close and update endpoints. StatusCode comes from the JSON status_code
    /// field, not from the HTTP status, which had to be 200 before parsing.
    /// </summary>
    public class ResponseMessage
    {
        [JsonProperty("status_code")]
        public int StatusCode { get; set; }
        [JsonProperty("mensaje")]
        public string Mensaje { get; set; }
    }


}
