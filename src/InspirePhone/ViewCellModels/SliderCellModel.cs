/*
 * Backs the mood-slider card, a daily task where the user picks a value and taps next.
 * PopulateCellModel copies the MoodSlider text, resets the slider to 0, and enables it only when
 * the task is not completed. LinkCommand then saves the chosen value, picks the next mood-flow
 * page from it, and navigates there with the saved observation's id.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using InspireShared.Models;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspirePhone.ViewCellModels
{
    internal class SliderCellModel : DailyTaskCellModel, ICellModelFactory
    {
        private int sliderValue;
        private bool isSliderEnabled;
        private bool isNextButtonEnabled;

        public SliderCellModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, localDbService, apiService) { }

        public string Title { get; set; }
        public string IconText { get; set; }
        public string IconColor { get; set; }
        public string Body { get; set; }
        public string SliderLeftText { get; set; }
        public string SliderRightText { get; set; }
        public string LinkText { get; set; }
        public string LinkAction { get; set; }
        public Command LinkCommand { get; set; }
        public string CompletedColor { get; set; }
        public string MoodEntryPage { get; set; }
        public string HelpText { get; set; }

        /// <summary>
        /// Setting the value also updates IsNextButtonEnabled, so next is enabled only for values
        /// above 0.
        /// </summary>
        public int SliderValue
        {
            get => sliderValue;
            set
            {
                SetProperty(ref sliderValue, value);
                IsNextButtonEnabled = sliderValue > 0;
            }
        }

        public bool IsSliderEnabled
        {
            get => isSliderEnabled;
            set
            {
                SetProperty(ref isSliderEnabled, value);
            }
        }

        public bool IsNextButtonEnabled
        {
            get => isNextButtonEnabled;
            set
            {
                SetProperty(ref isNextButtonEnabled, value);
            }
        }

        public void PopulateCellModel(object datasource)
        {
            // A failed cast or any other exception here is caught and dropped, and the properties
            // set so far are kept.
            try
            {
                MoodSlider item = (MoodSlider)datasource;

                Title = item.Title;
                Body = item.Body;
                LinkText = item.LinkText;
                LinkAction = item.LinkAction;
                // The icon and colour come from fixed app values rather than from the item.
                IconText = "card_mood.svg";
                IconColor = AppConstants.MOOD_COLOR;
                SliderLeftText = item.SliderLeftText;
                SliderRightText = item.SliderRightText;
                SliderValue = 0;
                IsSliderEnabled = !IsCompleted;
                IsNextButtonEnabled = false;
                LinkCommand = new Command(async () =>
                {
                    await SliderNextButtonTapped();
                });
                CompletedColor = item.CompletedColor;
                MoodEntryPage = item.MoodEntryPage;
                HelpText = AppConstants.MOOD_SLIDER_HELP_TEXT;

            }
            catch (Exception) { }
        }

        private async Task SliderNextButtonTapped()
        {
            var moodHelper = new MoodHelper(_apiService);

            // The save is awaited first because its returned observation id is passed on to the
            // next page.
            var observation = await moodHelper.SaveMoodValue(sliderValue);

            string nextPage = moodHelper.GetNextMoodFlowPage(sliderValue);
            NavigationParameters param = moodHelper.GetMoodFlowNavParams(observation.Id, sliderValue, this.MoodEntryPage);

            // The card is recorded as the completed daily task before navigation, without the
            // server completion call that the base class offers.
            SessionHelper.DailyTaskCompleted = DailyTaskCardName;
            await _navigationService.NavigateAsync(nextPage, param, false, animated: true);
        }

    }
}
