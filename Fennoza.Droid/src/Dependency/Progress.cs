/*
 * Shows and hides a loading overlay for the shared IProgressDialog service, attached to
 * MainActivity.CurrentActivity.
 */
using AndroidHUD;
using Fennoza.Dependency;
using System;
using Xamarin.Forms;


[assembly: Dependency(typeof(Fennoza.Droid.Dependency.Progress))]
namespace Fennoza.Droid.Dependency
{
    public class Progress : IProgressDialog
    {
        public void ProgressDialogHide()
        {
            // Acts on the same shared AndHUD instance that ProgressDialogShow uses.
            AndHUD.Shared.Dismiss();
        }

        public void ProgressDialogShow()
        {
            AndHUD.Shared.Show(MainActivity.CurrentActivity, "Cargando...", -1);
        }
    }
}
