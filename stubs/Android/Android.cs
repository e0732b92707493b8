// Stand-in for Xamarin.Android and Xamarin.Forms' Android platform, which need the Android workload:
// just what MainActivity and Progress.cs call, and a platform that runs the app's pages without a screen.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        // What the system does when the launcher starts the app: create the activity, then run its
        // work until the first page is on the screen.
        public static T Launch<T>() where T : Activity, new()
        {
            var activity = new T();
            activity.OnCreate(null);
            Platform.RunUntilIdle();
            return activity;
        }
    }
}

namespace AndroidHUD
{
    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        /// <summary>
        /// Only logs the status here; AndHUD itself shows a progress overlay on the given activity.
        /// </summary>
        public void Show(Activity context, string status = null, int progress = -1)
        {
            Platform.Log.WriteLine("[HUD] " + status);
        }

        /// <summary>
        /// Empty here, whereas AndHUD takes its overlay off the screen.
        /// </summary>
        public void Dismiss()
        {
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Activity activity, Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.Platform.Services();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.Platform.Resources>();
            SynchronizationContext.SetSynchronizationContext(Platform.Android.Platform.MainThread);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(Platform.Android.Platform.MainThread, Page.AlertSignalName);
            // Each alert is logged and answered true at once here; Xamarin.Forms on Android shows
            // a dialog and completes the alert only when the user taps a button.
            MessagingCenter.Subscribe<Page, AlertArguments>(Platform.Android.Platform.MainThread, Page.AlertSignalName, (page, alert) =>
            {
                Platform.Android.Platform.Log.WriteLine("[ALERT] " + alert.Title + ": " + alert.Message);
                alert.SetResult(true);
            });
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        /// <summary>
        /// Only stores the application here; Xamarin.Forms' own LoadApplication also builds and
        /// shows the renderers for its MainPage.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Platform.Application = application;
        }
    }

    // The phone's main thread: app code and the continuations of its awaits run here one at a time,
    // and the platform shows whatever page the app puts on the screen.
    public static class Platform
    {
        public static TextWriter Log { get; set; } = Console.Out;
        public static Application Application { get; set; }
        public static Page ShownPage { get; private set; }
        internal static readonly MainThreadContext MainThread = new MainThreadContext();

        // Runs the app's pending work until none is left, or until the time is up.
        public static void RunUntilIdle(double seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                Show();
                if (MainThread.Queue.TryTake(out var work, 20))
                    work();
                else if (MainThread.Pending == 0 || DateTime.UtcNow > end)
                    return;
            }
        }

        static void Show()
        {
            Page page = Application?.MainPage;
            while (true)
            {
                if (page == null)
                    return;
                page.IsPlatformEnabled = true;
                if (page is MasterDetailPage master)
                    page = master.IsPresented ? master.Master : master.Detail;
                else if (page is NavigationPage navigation)
                    page = navigation.CurrentPage;
                else
                    break;
            }
            if (page == ShownPage)
                return;
            ShownPage?.SendDisappearing();
            ShownPage = page;
            page.SendAppearing();
        }

        internal class MainThreadContext : SynchronizationContext
        {
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
            public int Pending;

            public override void Post(SendOrPostCallback d, object state) => Queue.Add(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref Pending);
            public override void OperationCompleted() => Interlocked.Decrement(ref Pending);
        }

        internal class Resources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        internal class Services : IPlatformServices
        {
            public bool IsInvokeRequired => SynchronizationContext.Current != MainThread;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => MainThread.Post(_ => action(), null);
            public Ticker CreateTicker() => new NoTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            /// <summary>
            /// A fixed 14 for every named size here, where Android gives each NamedSize its own
            /// font size.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
            /// <summary>
            /// Throws here, while Xamarin.Forms on Android returns the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => Log.WriteLine("[URI] " + uri);
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() =>
                {
                    if (callback())
                        StartTimer(interval, callback);
                }));
            }
        }

        class NoTicker : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }
    }
}
