/*
 * Shows a web page in a WebView and steers its navigation: mail links are cancelled and open the
 * contacts page, PDF links open outside the view, and other links show a back icon unless they
 * return to the start address.
 */
using System;
using InspirePhone.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlScreenPage : ContentPage
    {
        readonly string url = (Environment.GetEnvironmentVariable("INSPIRE_RESOURCES_BASE") ?? "https://resources.example") + "/public/resources.html";
        public ControlScreenPage()
        {
            InitializeComponent();
            webView.Source = url;

        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            webView.GoBack();
        }

        void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Encoded spaces are removed before matching, so a link such as "mail%20to:x" still
            // counts as a mail link.
            if (e.Url.Replace("%20", "").ToLower().Contains("mailto:"))
            {
                e.Cancel = true;
                NavIcon.IsVisible = false;
                _ = ((ControlScreenViewModel)BindingContext).navService.NavigateAsync(nameof(ContactsPage));
            }
            else if (e.Url.ToLower().Contains(".pdf"))
            {
                e.Cancel = true;
                Device.OpenUri(new Uri(e.Url));

            }
            else
            {
                NavIcon.IsVisible = e.Url != url;
            }
        }
    }

}
