/*
 * Signs a user in from the login page. The command checks both fields and asks ws_login for the
 * user. On success it stores the user locally and swaps the app's main page for that user's menu
 * page, so the next start skips the login.
 */
using Fennoza.DbLocal;
using Fennoza.Dependency;
using Fennoza.Helpers;
using Fennoza.Models;
using Fennoza.Services;
using Fennoza.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Fennoza.ViewModels.Session
{
    public class LoginPageViewModel : BindableBase
    {
        string usuario;
        public string Usuario
        {
            get { return usuario; }
            set { SetProperty(ref usuario, value); }
        }

        string clave;
        public string Clave
        {
            get { return clave; }
            set { SetProperty(ref clave, value); }
        }

        public ICommand LoginCommand { get; set; }

        public LoginPageViewModel()
        {
            LoginCommand = new Command(LoginCommandExecuted);
        }

        async void LoginCommandExecuted()
        {
            // Empty or null fields are rejected before any request is made or progress dialog
            // shown.
            if (string.IsNullOrEmpty(Usuario) || string.IsNullOrEmpty(Clave))
            {
                App.MessageError("Ingrese usuario y clave");
                return;
            }

            DependencyService.Get<IProgressDialog>().ProgressDialogShow();

            // Both values are escaped so that characters such as & or spaces cannot split the
            // query.
            var user = await new ServiceClient().GetListAllWithParam<UsuarioModel>(Configuration.BaseUrl, "pnl/fennoza/ws_login?usuario=" +
                                                                                    Uri.EscapeDataString(Usuario) +
                                                                                    "&clave=" + Uri.EscapeDataString(Clave));

            DependencyService.Get<IProgressDialog>().ProgressDialogHide();

            // A null answer is the only thing that marks a failed login.
            if (user == null)
            {
                App.MessageError("Usuario o clave incorrectos");
                return;
            }

            new DbContext().SaveUsuario(user);
            Application.Current.MainPage = App.GetMainPage(user);
        }
    }
}
