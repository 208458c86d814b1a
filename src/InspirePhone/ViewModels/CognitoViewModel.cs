/*
 * Holds the sign-in page's URL and the tokens it returns, copying those tokens into SessionHelper.
 * A navigation "url" parameter replaces the default URL. A token longer than ten characters is
 * stored, and storing the identity token also sends the page back. The access token is stored
 * without navigating.
 */
using System;
using System.Web;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
	public class CognitoViewModel : BaseViewModel
	{
		public CognitoViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
			Title = "Login";
		}

        /// <summary>
        /// The base comes from the INSPIRE_SIGNIN_BASE environment variable, or a fixed default
        /// when that is unset, and the query requests a token response.
        /// </summary>
        string theUrl = (Environment.GetEnvironmentVariable("INSPIRE_SIGNIN_BASE") ?? "https://auth.example") + "/login?response_type=token&client_id=YOUR_CLIENT_ID&redirect_uri=https://portal.example";
        public string CognitoUrl { 
            get { return theUrl; } 
            set { SetProperty(ref theUrl, value, "CognitoUrl");}
        }

        string accessToken;
        public string AccessToken {
            get { return accessToken; }
            set { 
                SetProperty(ref accessToken, value, "AccessToken");
                if(accessToken.Length > 10)
                {
                    SessionHelper.AccessToken = accessToken;
                }
            }

        }

        string identityToken;
        public string IdentityToken {
            get { return identityToken; }
            set { 
                SetProperty(ref identityToken, value, "IdentityToken");
                if(identityToken.Length > 10)
                {
                    SessionHelper.IdentityToken = identityToken;
                    // Setting the identity token ends sign-in by going back to the previous page.
                    _navigationService.GoBackAsync();
                }
            }
        }

        public override void OnNavigatingTo(INavigationParameters navParams)
        {
            if(navParams.ContainsKey("url"))CognitoUrl = (String)navParams["url"];
        }
    }
}
