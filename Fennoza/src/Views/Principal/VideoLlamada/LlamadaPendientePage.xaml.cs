/*
 * Code-behind for the pending calls page: builds its XAML layout and binds it to a new view model,
 * whose constructor starts loading the list.
 */
using Fennoza.ViewModels.MasterPrincipal.VideoLlamada;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fennoza.Views.Principal.VideoLlamada
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LlamadaPendientePage : ContentPage
    {
        public LlamadaPendientePage()
        {
            InitializeComponent();
            BindingContext = new LlamadaPendientePageViewModel();
        }
    }
}
