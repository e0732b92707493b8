/*
 * Builds a Xamarin.Forms page whose XAML bindings resolve against a MisMedicionesPageViewModel
 * created from the AgendaModel passed in.
 */
using Fennoza.ViewModels.MasterPrincipal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Fennoza.Models;
using Fennoza.ViewModels.MasterPrincipal.Agenda;

namespace Fennoza.Views.Principal.MiAgenda
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MisMedicionesPage : ContentPage
    {
        public MisMedicionesPage(AgendaModel agenda)
        {
            InitializeComponent();
            // Each page constructs its own view model.
            this.BindingContext = new MisMedicionesPageViewModel(agenda);
        }
    }
}
