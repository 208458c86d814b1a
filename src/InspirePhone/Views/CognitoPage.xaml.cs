/*
 * Watches the login web view's navigations and logs each target URL with its query and fragment
 * cut off. When a navigation targets the portal address, it hides the web view and copies any
 * access or ID token values in the URL into two text controls. GetToken pulls a value by taking
 * the text after "name=" up to the next '&'.
 */
using System;
using Xamarin.Forms;

namespace InspirePhone.Views
{
    public partial class CognitoPage : ContentPage
    {
        const string AccessTokenName = "access_token";
        const string IdTokenName = "id_token";
        public CognitoPage()
        {
            InitializeComponent();
            LoginWebView.Navigating += LoginWebView_Navigating;
        }

        void LoginWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            var logUrl = e.Url ?? string.Empty;
            // The first '#' or '?' starts the part that carries token values, so removing it keeps
            // them out of the console, e.g. ".../cb#access_token=x" logs as ".../cb".
            var queryIndex = logUrl.IndexOfAny(new[] { '#', '?' });
            if (0 <= queryIndex)
            {
                logUrl = logUrl.Remove(queryIndex);
            }
            System.Console.WriteLine("Navigating: " + logUrl);
            if (e.Url.StartsWith("https://portal.example"))
            {
                // The web view is hidden for any portal-address URL, even when neither token
                // appears in it.
                LoginWebView.IsVisible = false;
                if (e.Url.Contains(AccessTokenName))
                {
                    AccessToken.Text = GetToken(e.Url, AccessTokenName);
                }

                if (e.Url.Contains(IdTokenName))
                {
                    IdentityToken.Text = GetToken(e.Url, IdTokenName);
                }
            }

        }

        string GetToken(string url, string name)
        {
            // Adding one skips the '=' after the name, e.g. "id_token" gives 9.
            var length = name.Length + 1;
            var part = url.Substring(url.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) + length);
            var endIndex = part.IndexOf("&", StringComparison.InvariantCultureIgnoreCase);
            // For a part of "abc&state=1", endIndex is 3 and the result is "abc". With no '&', the
            // value runs to the end of the URL.
            if (0 < endIndex)
            {
                return part.Remove(endIndex);
            }

            return part;
        }

    }
}
