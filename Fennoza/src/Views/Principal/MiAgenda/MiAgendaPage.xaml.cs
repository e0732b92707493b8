/*
 * Builds the agenda page from its compiled XAML and binds it to a new agenda view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Fennoza.ViewModels.MasterPrincipal.Agenda;

namespace Fennoza.Views.Principal.MiAgenda
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MiAgendaPage : ContentPage
    {
        public MiAgendaPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so no state is shared between pages.
            BindingContext = new AgendaPageViewModel();
        }
    }
}
