using System;
using System.IO;
using InspirePhone.Interfaces;
using InspirePhone.Services;
using InspirePhone.ViewModels;
using InspirePhone.Views;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Prism.DryIoc;
using Prism.Ioc;
using Xamarin.Forms;

namespace InspirePhone
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Navigation parameter that carries the mood flow's data (MoodFlowCache) from page to page
        /// </summary>
        public const string MoodFlowParamKey = "MoodFlowData";

        /// <summary>
        /// The signed-in user's case id
        /// </summary>
        public static string CaseId { get; set; }

        /// <summary>
        /// The Inspire API token of the signed-in user
        /// </summary>
        public static string InspireToken { get; set; }

        /// <summary>
        /// Index of each entry in set "Contacts"
        /// </summary>
        public enum eContacts
        {
            Facebook = 0,
            Twitter = 1,
            Call_phone = 2,
            Email_Address = 3,
            Mailing_address = 4,
            Instagram = 5
        }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            await NavigationService.NavigateAsync("NavigationPage/LoggedInPage");
        }

        protected override void OnStart()
        {
            // App Center gives the install id that the device record is kept under
            AppCenter.Start("android=YOUR_APP_SECRET", typeof(Analytics));
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            var apiService = new ApiService();
            containerRegistry.RegisterInstance<IApiService>(apiService);
            containerRegistry.RegisterInstance(apiService);

            // The local copy of the reference tables, in the app's own folder
            var localDbService = new LocalDbService(Path.Combine(AppContext.BaseDirectory, "Inspire.db3"));
            localDbService.Initialize();
            containerRegistry.RegisterInstance<ILocalDbService>(localDbService);

            containerRegistry.RegisterSingleton<IMoreMenuItemsService, MoreMenuItemService>();
            containerRegistry.RegisterSingleton<IArticleService, ArticleService>();
            containerRegistry.RegisterSingleton<IRedCapService, RedCapService>();

            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<AboutBatchPage, AboutBatchViewModel>();
            containerRegistry.RegisterForNavigation<AboutPage, AboutViewModel>();
            containerRegistry.RegisterForNavigation<ActionPlanPage, ActionPlanViewModel>();
            containerRegistry.RegisterForNavigation<AppointmentDetailPage, AppointmentDetailViewModel>();
            containerRegistry.RegisterForNavigation<BothersAddPage, BothersAddViewModel>();
            containerRegistry.RegisterForNavigation<BothersControlPage, BothersControlViewModel>();
            containerRegistry.RegisterForNavigation<BothersFocusOnPage, BothersFocusOnViewModel>();
            containerRegistry.RegisterForNavigation<BothersPage, BothersViewModel>();
            containerRegistry.RegisterForNavigation<CalendarPage, CalendarViewModel>();
            containerRegistry.RegisterForNavigation<CardioPage, CardioViewModel>();
            containerRegistry.RegisterForNavigation<CognitoPage, CognitoViewModel>();
            containerRegistry.RegisterForNavigation<ConquerPage, ConquerViewModel>();
            containerRegistry.RegisterForNavigation<ContactUsGeneralPage, ContactUsGeneralViewModel>();
            containerRegistry.RegisterForNavigation<ContactsPage, ContactsViewModel>();
            containerRegistry.RegisterForNavigation<ControlScreenPage, ControlScreenViewModel>();
            containerRegistry.RegisterForNavigation<DateCompletedPage, DateCompletedViewModel>();
            containerRegistry.RegisterForNavigation<EditCustomMoodPage, EditCustomMoodViewModel>();
            containerRegistry.RegisterForNavigation<ErrorPage, ErrorViewModel>();
            containerRegistry.RegisterForNavigation<HomePage, HomeViewModel>();
            containerRegistry.RegisterForNavigation<ImpersonatePage, ImpersonateViewModel>();
            containerRegistry.RegisterForNavigation<LabTestDetailsPage, LabTestDetailsViewModel>();
            containerRegistry.RegisterForNavigation<LabTestPage, LabTestViewModel>();
            containerRegistry.RegisterForNavigation<LoggedInPage, LoggedInViewModel>();
            containerRegistry.RegisterForNavigation<MhapPage, MhapViewModel>();
            containerRegistry.RegisterForNavigation<MoodFlowBetterPage, MoodFlowBetterViewModel>();
            containerRegistry.RegisterForNavigation<MoodFlowWorseSamePage, MoodFlowWorseSameViewModel>();
            containerRegistry.RegisterForNavigation<MoodHistoryPage, MoodHistoryViewModel>();
            containerRegistry.RegisterForNavigation<MoodPage, MoodViewModel>();
            containerRegistry.RegisterForNavigation<MoodSliderPage, MoodSliderViewModel>();
            containerRegistry.RegisterForNavigation<MoodSuccessPage, MoodSuccessViewModel>();
            containerRegistry.RegisterForNavigation<MoreMenuItemsPage, MoreMenuItemsViewModel>();
            containerRegistry.RegisterForNavigation<NotificationSettingsPage, NotificationSettingsViewModel>();
            containerRegistry.RegisterForNavigation<OnboardingPage, OnboardingViewModel>();
            containerRegistry.RegisterForNavigation<PrivateNotesPage, PrivateNotesViewModel>();
            containerRegistry.RegisterForNavigation<SmallStepCommitPage, SmallStepCommitViewModel>();
            containerRegistry.RegisterForNavigation<SmallStepPage, SmallStepViewModel>();
            containerRegistry.RegisterForNavigation<SmallStepResultPage, SmallStepResultViewModel>();
            containerRegistry.RegisterForNavigation<SocialPage, SocialViewModel>();
            containerRegistry.RegisterForNavigation<SurveyMessagePage, SurveyMessageViewModel>();
            containerRegistry.RegisterForNavigation<SurveyPage, SurveyViewModel>();
            containerRegistry.RegisterForNavigation<TestEntryPage, TestEntryViewModel>();
            containerRegistry.RegisterForNavigation<TipsPage, TipsViewModel>();
            containerRegistry.RegisterForNavigation<TrackingPage, TrackingViewModel>();
        }
    }
}
