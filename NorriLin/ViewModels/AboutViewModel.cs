/*
 * Supplies a fixed "About" title and a command that opens one fixed web address through
 * Device.OpenUri.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace NorriLin.ViewModels
{
    public class AboutViewModel
    {
        public string Title => "About";

        public ICommand OpenWebCommand { get; } = new Command(() => Device.OpenUri(new Uri("https://aka.ms/xamarin-quickstart")));
    }
}
