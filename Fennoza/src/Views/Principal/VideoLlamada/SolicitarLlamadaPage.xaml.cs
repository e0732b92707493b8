/*
 * A Xamarin.Forms page that creates its own view model and, each time it appears, awaits that
 * model's call-request check before showing the request button.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Fennoza.ViewModels.MasterPrincipal.VideoLlamada;

namespace Fennoza.Views.Principal.VideoLlamada
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SolicitarLlamadaPage : ContentPage
	{
		public SolicitarLlamadaPage()
		{
			InitializeComponent();
			BindingContext = new SolicitarLlamadaPageViewModel();

		}

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await (BindingContext as SolicitarLlamadaPageViewModel).CheckSolicitudLlamada();
            // Runs only after the check finishes; if it throws, this line is skipped.
            buttonRequestCall.IsVisible = true;


        }
    }


}
