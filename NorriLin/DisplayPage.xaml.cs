/*
 * Shows the configured site in a web view. The constructor starts a load that fetches the config
 * and sets the source. Pull-to-refresh reloads or retries, and the back button steps through the
 * web view's history before leaving.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorriLin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayPage : ContentPage
    {
        public DisplayPage()
        {
            InitializeComponent();
            // This call is not awaited, so the constructor returns before the config arrives.
            loadsite();



        }
        private async void loadsite()
        {
            CWClass cwClass = new CWClass();

            try
            {
                var config = await cwClass.ApplicationdataGetAsync();
                // Trim removes whitespace around the stored address. IsLocked is never read here.
                Webview1.Source= config.BaseSiteAddress.Trim();
            }
            catch (Exception)
            {
                await DisplayAlert("Error..!", "Please Check Internet Connection...!", "Close");
            }
            // The spinner turned on in XAML stops after the source is set or the alert is closed.
            RefreshView_Page.IsRefreshing = false;
            
        }

        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // A null source means no address has been set yet, so the config is fetched again
            // instead of reloading.
            if (Webview1.Source == null) loadsite(); else Webview1.Reload();
            // Cleared right away because the load returns without waiting for the page to finish.
            RefreshView_Page.IsRefreshing = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press, while false lets the page close as usual.
            if (Webview1.CanGoBack)
            {
                Webview1.GoBack();
                return true;
            }
            else
            {
                return false;
            }
        }

        private void Webview1_Navigating(object sender, WebNavigatingEventArgs e)
        {

        }

        private async void Webview1_Navigated(object sender, WebNavigatedEventArgs e)
        {

        }
    }
}
