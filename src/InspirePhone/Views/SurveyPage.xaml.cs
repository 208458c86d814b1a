/*
 * Hosts a survey web view: a tap steps the view back one page, and a navigation whose URL contains
 * both "complete" and "survey" hides the view and calls NavigateToSurvey on the bound
 * SurveyViewModel.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyPage : ContentPage
    {
        public SurveyPage()
        {
            InitializeComponent();
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            webView.GoBack();
        }
        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {

            // Lowercasing makes both checks case-insensitive, and a word may appear anywhere in
            // the URL, so ".../Survey/Complete" matches.
            bool completeMatch = Regex.IsMatch(e.Url.ToLower(), "complete");
            bool surveyMatch = Regex.IsMatch(e.Url.ToLower(), "survey");

            if (completeMatch && surveyMatch)
            {
                // The view is hidden before the view model is called.
                webView.IsVisible = false;
                (BindingContext as ViewModels.SurveyViewModel).NavigateToSurvey();
            }
        }
    }
}
