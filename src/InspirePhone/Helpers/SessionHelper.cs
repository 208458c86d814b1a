/*
 * Keeps login and session state in the Xamarin.Forms Application.Current.Properties store, which
 * persists across launches once saved, and checks network access. AppPropertyInit must run before
 * any getter, because the getters index the store directly and cast, and only it adds the keys.
 * The token setters save at once without waiting, while the group and daily-task setters only
 * change memory until some later save. Setting IdentityToken also sets the valid-user flag.
 */
using Prism.Services;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace InspirePhone.Helpers
{
    public static class SessionHelper
    {
        /// <summary>
        /// Keys into the Properties store; renaming one loses values saved under the old name.
        /// </summary>
        public const string IS_VALID_USER = "IsValidUser";
        public const string IDENTITY_TOKEN = "IdentityToken";
        public const string ACCESS_TOKEN = "AccessToken";
        public const string RANDOMIZED_GROUP = "RandomizedGroup";
        public const string DAILY_TASK_COMPLETED = "DailyTaskCompleted";

        public static async Task<bool> HaveInternetAsync(IPageDialogService dialogService)
        {
            bool haveInternet = HaveInternet();

            if (!haveInternet)
            {
                // The alert is awaited, so the false result returns only after the user dismisses
                // it.
                await dialogService.DisplayAlertAsync("No internet available", "Please try again when you have an internet connection.", "Ok");
            }

            return haveInternet;
        }

        public static bool HaveInternet()
        {
            // Only full internet access counts; local-only or constrained networks count as none.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        public static bool IsValidUser
        { 
            get
            {
                return (bool)Application.Current.Properties[IS_VALID_USER];
            }
        }

        public static string AccessToken
        {
            get
            {
                return (string)Application.Current.Properties[ACCESS_TOKEN];
            }

            set 
            {
                Application.Current.Properties[ACCESS_TOKEN] = value;
                // The save is started but not awaited, so it may finish after the setter returns.
                Application.Current.SavePropertiesAsync();
            }
        }

        public static string IdentityToken
        {
            get
            {
                return (string)Application.Current.Properties[IDENTITY_TOKEN];
            }

            set
            {
                // A blank or whitespace token signs the user out: the flag goes false and an empty
                // string is stored instead of the given value.
                if (string.IsNullOrWhiteSpace(value))
                {
                    Application.Current.Properties[IS_VALID_USER] = false;
                    Application.Current.Properties[IDENTITY_TOKEN] = "";
                }
                else
                {
                    Application.Current.Properties[IS_VALID_USER] = true;
                    Application.Current.Properties[IDENTITY_TOKEN] = value;
                }
                Application.Current.SavePropertiesAsync();
            }
        }

        public static string RandomizedGroup
        {
            get
            {
                return (string)Application.Current.Properties[RANDOMIZED_GROUP];
            }

            set
            {
                Application.Current.Properties[RANDOMIZED_GROUP] = value;
            }
        }

        public static async Task ClearAppProperties()
        {
            // Only the login keys are reset; RandomizedGroup and DailyTaskCompleted keep their
            // values.
            Application.Current.Properties[IS_VALID_USER] = false;
            Application.Current.Properties[ACCESS_TOKEN] = "";
            Application.Current.Properties[IDENTITY_TOKEN] = "";

            await Application.Current.SavePropertiesAsync();
        }

        public static async Task AppPropertyInit()
        {
            // Keys already present keep their saved values, so running this on each start resets
            // nothing.
            if (!Application.Current.Properties.ContainsKey(IS_VALID_USER))
            {
                Application.Current.Properties.Add(IS_VALID_USER, false);
            }

            if (!Application.Current.Properties.ContainsKey(ACCESS_TOKEN))
            {
                Application.Current.Properties.Add(ACCESS_TOKEN, "");
            }

            if (!Application.Current.Properties.ContainsKey(IDENTITY_TOKEN))
            {
                Application.Current.Properties.Add(IDENTITY_TOKEN, "");
            }

            if (!Application.Current.Properties.ContainsKey(RANDOMIZED_GROUP))
            {
                Application.Current.Properties.Add(RANDOMIZED_GROUP, "");
            }

            if (!Application.Current.Properties.ContainsKey(DAILY_TASK_COMPLETED))
            {
                Application.Current.Properties.Add(DAILY_TASK_COMPLETED, "");
            }

            await Application.Current.SavePropertiesAsync();
        }

        public static string DailyTaskCompleted
        {
            get
            {
                return (string)Application.Current.Properties[DAILY_TASK_COMPLETED];
            }

            set
            {
                Application.Current.Properties[DAILY_TASK_COMPLETED] = value;
            }
        }
    }
}
