/*
 * Code-behind whose constructor loads the page layout from its markup.
 */
using Xamarin.Forms;

namespace NorriLin.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Also creates the AboutViewModel binding context that the markup declares.
            InitializeComponent();
        }
    }
}
