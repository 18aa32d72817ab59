/*
 * A popup page from the Rg.Plugins.Popup library whose content comes only from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorriLin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public LoadingView()
        {
            InitializeComponent();
        }
    }
}
