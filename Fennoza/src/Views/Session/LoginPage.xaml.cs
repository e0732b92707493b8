/*
 * Code-behind for the login page: builds the XAML layout and binds it to a new login view model.
 */
using Fennoza.ViewModels.Session;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fennoza.Views.Session
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
            BindingContext = new LoginPageViewModel();
        }
    }
}
