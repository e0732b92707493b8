/*
 * Android entry point: the activity keeps itself in a static property, then initialises
 * Xamarin.Forms and hands it the shared App, whose constructor picks the first page to show.
 */
using Android.App;
using Android.OS;

namespace Fennoza.Droid
{
    [Activity(Label = "Fennoza", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // Progress.cs shows its dialog over this activity.
        public static Activity CurrentActivity { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CurrentActivity = this;

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
