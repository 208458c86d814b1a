/*
 * Shared compile-time constants: colours, Cognito sign-in endpoints, mood-wizard and goal text,
 * and user attribute keys. Because each is const, its value is copied into every calling assembly
 * at build time, so changing one requires rebuilding those callers.
 */
namespace InspireShared.Models
{
  public static class AppConstants
    {
        /// <summary>
        /// Colours are six-digit hex strings with a leading #.
        /// </summary>
        public const string NO_COLOR = "#999999";
        public const string HEART_COLOR = "#fe7066";
        public const string MOOD_COLOR = "#19bb82";
        public const string CONQUER_COLOR = "#c370ff";
        public const string TEXT_COLOR = "#4a4a4a";
        public const string BACKGROUND_COLOR = "#fdfdfd";
        public const string APP_BACKGROUND_COLOR = "#f5f5f5";
        public const string WHITE_COLOR = "#ffffff";

        /// <summary>
        /// A Cognito user pool provider name: the regional cognito-idp host followed by the pool
        /// ID.
        /// </summary>
        public const string COGNITO_POOL = "cognito-idp.us-east-2.amazonaws.com/us-east-2_YOUR_USER_POOL_ID";
        /// <summary>
        /// The test login and logout URLs share a client ID and redirect. response_type=token asks
        /// for the token directly on the redirect, as in the OAuth implicit flow.
        /// </summary>
        public const string COGNITO_LOGIN_URL = "https://test-auth.example/login?response_type=token&client_id=YOUR_TEST_CLIENT_ID&redirect_uri=https://portal.example";
        public const string COGNITO_LOGOUT_URL = "https://test-auth.example/logout?response_type=token&client_id=YOUR_TEST_CLIENT_ID&redirect_uri=https://portal.example";

        /// <summary>
        /// Production counterparts of the two test URLs, with their own host and client ID.
        /// </summary>
        public const string COGNITO_LOGIN_URL_PROD = "https://auth.example/login?response_type=token&client_id=YOUR_PROD_CLIENT_ID&redirect_uri=https://portal.example";
        public const string COGNITO_LOGOUT_URL_PROD = "https://auth.example/logout?response_type=token&client_id=YOUR_PROD_CLIENT_ID&redirect_uri=https://portal.example";


        // Mood Wizard Text
        public const string MOOD_BOTHER_QUESTION = "What's bothering you?";
        public const string MOOD_FOCUS_QUESTION = "It helps to focus on one thing at a time. Pick one thing you want to focus on now.";
        public const string MOOD_CONTROL_QUESTION = "Take a minute to think about what you do and don't control about what bothers you. How much control do you have over this?";
        public const string MOOD_SMALLSTEP_QUESTION = "A small step can improve your mood. Pick one to do.";
        public const string MOOD_NOTHING_IS_BOTHERING_UITEXT = "Nothing is bothering me";
        /// <summary>
        /// Matches the Type that the CentaurCondition constructor presets.
        /// </summary>
        public const string MOOD_BOTHERS = "Bothers";
        public const string MOOD_SMALL_STEP = "SmallStep";
        public const string MOOD_SLIDER_HELP_TEXT = "Slide the green circle to a number to rate how you are doing.";

        /// <summary>
        /// Goal timing labels, from now through this week.
        /// </summary>
        public const string GOALNOW = "Do this now";
        public const string GOALTODAY = "Do this today";
        public const string GOALWEEK = "Do this sometime this week";

        // User IdentifierList Attributes
        public const int USER_ATTR_EMAILS = 1;
        public const int USER_ATTR_APPOINTMENTS = 2;
        public const int USER_ATTR_HEALTHY_LIVING = 3;
        public const int USER_ATTR_LAST_TIP = 4;
        public const int USER_ATTR_PRIVATE_NOTES = 5;
        public const int USER_ATTR_LAST_LOGIN = 6;
        /// <summary>
        /// The keys jump from 6 to 12, so they are not contiguous and cannot be looped over as a
        /// range.
        /// </summary>
        public const int USER_ATTR_HEALTHY_LIVING_NOTIFICATION_MSG = 12;
        public const int USER_ATTR_SHOW_TOUR = 13;

        /// <summary>
        /// Shares its text with the DailyTaskCard1 to DailyTaskCard5 member names.
        /// </summary>
        public const string CARD_NAME = "DailyTaskCard";
        public const string SET_NAME_HEALTHY_LIVING_NOTIFICATION = "HealthyLivingNotification";

    }
}
