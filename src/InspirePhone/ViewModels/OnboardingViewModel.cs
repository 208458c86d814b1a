/*
 * Drives the seven-page app tour. It builds a fixed list of tour pages, each carrying a picture,
 * title, body, button label, page number, dots image and layout settings, and exposes a command
 * that leaves the tour for HomePage. Before the page appears, OnNavigatingTo sets ShowNavBar from
 * an optional showNavBar parameter, so the same tour can be opened with or without the nav bar.
 * ButtonText and OnboardingDotsImageSource start with the values of page one.
 */
using System;
using System.Collections.Generic;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class OnboardingViewModel : BaseViewModel, INavBarAware
    {
        #region -- Private Fields --

        private bool showNavBar;
        private string buttonText;
        private string dotsImageSource;

        #endregion

        #region -- Public Properties ---

        public bool ShowBackButton => true;

        public Command TourDone { get; set; }
        public List<TourPageMeta> TourPages { get; set; }

        public bool ShowNavBar
        {
            get => showNavBar;
            set => SetProperty(ref showNavBar, value);
        }

        public string ButtonText
        {
            get => buttonText;
            set => SetProperty(ref buttonText, value);
        }

        public string OnboardingDotsImageSource
        {
            get => dotsImageSource;
            set => SetProperty(ref dotsImageSource, value);
        }

        #endregion

        #region -- Overrides --

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);

            // A missing key means false. Convert.ToBoolean accepts a bool or text such as "True",
            // so the true passed by the More menu shows the bar.
            if (parameters.ContainsKey("showNavBar"))
                ShowNavBar = Convert.ToBoolean(parameters["showNavBar"]);
            else
                ShowNavBar = false;
        }

        #endregion

        #region -- Constructor --

        public OnboardingViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            
            Title = "App tour";

            ButtonText = "Next";
            OnboardingDotsImageSource = "onboarding_dots_1.svg";

            // PageNumber runs from 1 to 7, with the dots image numbered to match. Only the last
            // page labels its button "Get started!", and only page two uses AspectFill with End
            // alignment; every other page uses AspectFit with FillAndExpand.
            TourPages = new List<TourPageMeta>
            {
                new TourPageMeta { Picture = "tour_welcome_1.png", Title = "Welcome to Inspire!", Body = "Your tool for staying on top of your healthcare, boosting mood and busting stress. 'Today' is your home button.", ButtonText = "Next", PageNumber = 1, OnboardingDotsImageSource = "onboarding_dots_1.svg", AspectRatio = Aspect.AspectFit, HorizontalOpt = LayoutOptions.FillAndExpand},
                new TourPageMeta { Picture = "tour_focusareas_2.png", Title = "3 Focus Areas", Body = "Your heart health, cancer screenings, and stress or mood matter most to living long and well.", ButtonText = "Next", PageNumber = 2, OnboardingDotsImageSource = "onboarding_dots_2.svg", AspectRatio = Aspect.AspectFill, HorizontalOpt = LayoutOptions.End},
                new TourPageMeta { Picture = "tour_dailycards_3.png", Title = "Daily Cards at ‘Today’", Body = "Each card contains a quick step you can take to make progress on your focus areas.", ButtonText = "Next", PageNumber = 3, OnboardingDotsImageSource = "onboarding_dots_3.svg", AspectRatio = Aspect.AspectFit, HorizontalOpt = LayoutOptions.FillAndExpand},
                new TourPageMeta { Picture = "tour_plan_4.png", Title = "My Health Action Plan", Body = "This plan is customized just for you. Tap ‘Plan’ at the bottom of your screen to see all your options.", ButtonText = "Next", PageNumber = 4, OnboardingDotsImageSource = "onboarding_dots_4.svg", AspectRatio = Aspect.AspectFit, HorizontalOpt = LayoutOptions.FillAndExpand},
                new TourPageMeta { Picture = "tour_mood_5.png", Title = "Stress and Mood", Body = "Slide the green circle to a number to rate how you are doing. Tap ‘Next’ or ‘Mood’ to try small steps to feeling better.", ButtonText = "Next", PageNumber = 5, OnboardingDotsImageSource = "onboarding_dots_5.svg", AspectRatio = Aspect.AspectFit, HorizontalOpt = LayoutOptions.FillAndExpand},
                new TourPageMeta { Picture = "tour_add_6.png", Title = "Add from anywhere", Body = "Use the blue button to add appointments, test results, mood entries and to go to calendar from anywhere in the app.", ButtonText = "Next", PageNumber = 6, OnboardingDotsImageSource = "onboarding_dots_6.svg", AspectRatio = Aspect.AspectFit, HorizontalOpt = LayoutOptions.FillAndExpand},
                new TourPageMeta { Picture = "tour_more_7.png", Title = "Make INSPIRE your own!", Body = "Tap ‘More’ to find our private social media groups, make notes for yourself, and More!", ButtonText = "Get started!", PageNumber = 7, OnboardingDotsImageSource = "onboarding_dots_7.svg", AspectRatio = Aspect.AspectFit, HorizontalOpt = LayoutOptions.FillAndExpand}
            };

            // The leading ../ is Prism's relative form, which removes the tour page from the stack
            // as HomePage is shown.
            TourDone = new Command(async () => await _navigationService.NavigateAsync("../HomePage"));
        } 

        #endregion
    }
}
