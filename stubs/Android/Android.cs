// Stand-in for the Android host and Forms platform: renderers print the screen as lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }

        /// <summary>
        /// Only sets the flag and prints, while Android itself then closes and destroys a real
        /// finishing activity.
        /// </summary>
        public void Finish()
        {
            IsFinishing = true;
            Console.WriteLine("finish");
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.PlatformServices>();
            // Alerts are printed and answered false at once instead of being shown as a dialog, as
            // Xamarin.Forms does on Android.
            MessagingCenter.Subscribe<Page, AlertArguments>(activity, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"alert {alert.Title} | {alert.Message} | {alert.Cancel}");
                alert.SetResult(false);
            });
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public readonly List<object> Renderers = new List<object>();

        /// <summary>
        /// Only walks the page tree, enabling pages and attaching printing renderers, where
        /// Xamarin.Forms builds native views for every element.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            foreach (var element in application.MainPage.Descendants())
            {
                if (element is Page page)
                {
                    page.IsPlatformEnabled = true;
                    Console.WriteLine($"title {page.Title}");
                }
                if (element is WebView webView)
                    Renderers.Add(new WebViewRenderer(webView));
                if (element is RefreshView refreshView)
                    Renderers.Add(new RefreshViewRenderer(refreshView));
            }
        }

        public void OnBackPressed()
        {
            if (!Application.Current.MainPage.SendBackButtonPressed())
                Finish();
        }
    }

    public class WebViewRenderer : IWebViewDelegate
    {
        private readonly WebView _view;
        private readonly Stack<string> _history = new Stack<string>();

        public WebViewRenderer(WebView view)
        {
            _view = view;
            view.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName)
                    view.Source.Load(this);
            };
            view.ReloadRequested += (sender, e) => Show(WebNavigationEvent.Refresh);
            view.GoBackRequested += (sender, e) =>
            {
                _history.Pop();
                Show(WebNavigationEvent.Back);
            };
        }

        public void LoadUrl(string url)
        {
            _history.Push(url);
            Show(WebNavigationEvent.NewPage);
        }

        public void LoadHtml(string html, string baseUrl) { }

        private void Show(WebNavigationEvent navigation)
        {
            var url = _history.Peek();
            var source = new UrlWebViewSource { Url = url };
            IWebViewController controller = _view;
            controller.SendNavigating(new WebNavigatingEventArgs(navigation, source, url));
            Console.WriteLine($"web {navigation} {url}");
            controller.CanGoBack = _history.Count > 1;
            controller.SendNavigated(new WebNavigatedEventArgs(navigation, source, url, WebNavigationResult.Success));
        }
    }

    public class RefreshViewRenderer
    {
        private readonly RefreshView _view;

        public RefreshViewRenderer(RefreshView view)
        {
            _view = view;
            Show();
            view.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == RefreshView.IsRefreshingProperty.PropertyName)
                    Show();
            };
        }

        public void Pull() => _view.IsRefreshing = true;

        private void Show() => Console.WriteLine(_view.IsRefreshing ? "spinner on" : "spinner off");
    }

    internal class PlatformServices : IPlatformServices, ISystemResourcesProvider
    {
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Runs the action at once on the calling thread, whereas Xamarin.Forms on Android posts it
        /// to the UI thread's looper.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => null;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => null;
        public string GetMD5Hash(string input) => null;
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => null;
        public IIsolatedStorageFile GetUserStoreForApplication() => null;
        public void OpenUriAction(Uri uri) => Console.WriteLine($"open {uri}");
        /// <summary>
        /// Never calls back, unlike Device.StartTimer on Android, which invokes the callback
        /// repeatedly until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) { }
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
