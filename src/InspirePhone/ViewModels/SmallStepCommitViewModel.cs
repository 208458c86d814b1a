/*
 * Shows the small step chosen in the mood flow along with its description, and records how soon
 * the user commits to doing it. On navigation SetHeader builds a formatted header from the step
 * name and a body looked up in the local database. The first HTML anchor in that body becomes a
 * blue underlined span, and a tap on it opens its URL. Each of the three commitment commands saves
 * its text as the goal's note, PUTs the goal and replaces MoodFlowData.Goal with the server's
 * copy, then navigates on with the flow data.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using System.Windows.Input;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using InspireShared.CentaurModels;
using System;
using static InspirePhone.Controls.TabBar;

namespace InspirePhone.ViewModels
{
    public class SmallStepCommitViewModel : MoodFlowViewModel, INavBarAware
    {
        #region -- Private Fields --

        private readonly IPageDialogService _dialogService;
        private readonly ILocalDbService _localDbService;
        private FormattedString smallStepCommitHeader;
        private string tapUrlLink;
        private bool isTapEnabled;

        #endregion

        #region -- Public Properties --

        public bool ShowBackButton => true;

        public FormattedString SmallStepCommitHeader
        {
            get => smallStepCommitHeader;
            set => SetProperty(ref smallStepCommitHeader, value);
        }

        public string TapUrlLink
        {
            get => tapUrlLink;
            set => SetProperty(ref tapUrlLink, value);
        }

        public bool IsTapEnabled
        {
            get => isTapEnabled;
            set => SetProperty(ref isTapEnabled, value);
        }

        public string DoThisNow { get; set; }

        public string DoThisToday { get; set; }

        public string DoThisWeek { get; set; }

        /// <summary>
        /// All three commands run the same method; the command parameter is the commitment text,
        /// and only the exact text "Do this now" leads to SmallStepResultPage.
        /// </summary>
        public ICommand DoThisNowCommand => new Xamarin.Forms.Command<string>(async (p) => await AddButtonTapped(p));
        public ICommand DoThisTodayCommand => new Xamarin.Forms.Command<string>(async (p) => await AddButtonTapped(p));
        public ICommand DoThisWeekCommand => new Xamarin.Forms.Command<string>(async (p) => await AddButtonTapped(p));
        public ICommand TapCommand => new Xamarin.Forms.Command<string>(OpenBrowser);

        #endregion

        #region -- Overrides -- 

        public SmallStepCommitViewModel(INavigationService navigationService,
                                          IPageDialogService dialogService, 
                                          IApiService apiService,
                                          ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;
            IsTapEnabled = false;
            // AddButtonTapped compares its argument with the literal "Do this now", which is the
            // same text as this label.
            DoThisNow = "Do this now";
            DoThisToday = "Do this today";
            DoThisWeek = "Do this sometime this week";

        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            SetHeader();
        }

        #endregion

        #region -- Private Helpers --

        private async Task AddButtonTapped(string commitment)
        {
            MoodFlowData.Goal.Note = commitment;
            MoodFlowData.Goal = await JsonToObject<CentaurGoal>.PutAsync(_apiService, "centaur/Goal", JsonConvert.SerializeObject(MoodFlowData.Goal));
            // Any other commitment text goes to the page stored in the flow data's MoodEntryPage.
            var nextPage = commitment == "Do this now" ? "SmallStepResultPage" : MoodFlowData.MoodEntryPage;
            var navigationParams = new NavigationParameters { { App.MoodFlowParamKey, MoodFlowData } };
            await _navigationService.NavigateAsync(nextPage, navigationParams);
        }

        private void SetHeader()
        {
            var headerFormattedText = new FormattedString();
            // The body is looked up by set name "SmallStep" and the selected step's name.
            string formatText = _localDbService.GetSetBody("SmallStep", MoodFlowData.SelectedSmallStep);

            headerFormattedText.Spans.Add(new Span() { Text = MoodFlowData.SelectedSmallStep, FontSize = 24, FontAttributes = FontAttributes.Bold});
            // Two newline spans leave a blank line between the bold step name and the body.
            headerFormattedText.Spans.Add(new Span() { Text = System.Environment.NewLine, FontSize = 24});
            headerFormattedText.Spans.Add(new Span() { Text = System.Environment.NewLine, FontSize = 24});
            
            //Check for hyperlink whether regex match success
            var match = Regex.Match(formatText, @"<a\b[^>]*?\bhref=""([^""]*?)""[^>]*?>(.*?)<\/a>", RegexOptions.IgnoreCase);            
            if (match.Success)
            {
                Group tapUrl = match.Groups[1];
                Group linkName = match.Groups[2];
                // The cut points come from the first "<a" and the first "a>" in the text, not from
                // the regex match. For example, "Read <a href=\"u\">guide</a> now" yields "Read ",
                // a link span "guide", and " now", which is the text after "a>".
                var lengthNameStart = formatText.IndexOf("<a");
                var lengthNameEnd = formatText.IndexOf("a>");

                headerFormattedText.Spans.Add(new Span { Text = formatText.Substring(0, lengthNameStart), FontSize = 24 });
                headerFormattedText.Spans.Add(new Span { Text = $"{linkName}", TextColor = Color.Blue, TextDecorations = TextDecorations.Underline, FontSize = 24 });
                headerFormattedText.Spans.Add(new Span { Text = formatText.Substring(lengthNameEnd + 2), FontSize = 24 });
                
                // The tap stays disabled unless a link was found; TapUrlLink takes the href
                // captured by group 1.
                IsTapEnabled = true;
                TapUrlLink = $"{tapUrl}";
            }
            else
            {
                headerFormattedText.Spans.Add(new Span() { Text = formatText, FontSize = 24 });
            }
            SmallStepCommitHeader = headerFormattedText;
        }

        private void OpenBrowser(string url)
        {
            // The Uri constructor throws UriFormatException for text that is not an absolute URI.
            Device.OpenUri(new System.Uri(url));
        }

        #endregion
    }
}
