/*
 * Shows a patient's mood history one month at a time. A picker list of the last twelve months is
 * built on the first arrival. Choosing a month, either in the picker or through a
 * SelectedMoodMonth navigation parameter, parses its text into a date and starts a background
 * load. That load fills the chart bars, the dated list rows and an empty-month message from the
 * API.
 */
using InspirePhone.Controls;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using InspireShared.Models;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;


namespace InspirePhone.ViewModels
{
    class MoodHistoryViewModel : TabbedBaseViewModel, INavBarAware
    {
        private readonly ILocalDbService _localDbService;
        private readonly IPageDialogService _dialogService;
        private string selectedFilterMoodList;
        private List<string> filterMoodList;
        private List<CategoricalData> barChartValues;
        private List<CategoricalData> moodListValues;
        private string moodText;
        public bool ShowBackButton => true;

        /// <summary>
        /// Number of months offered in the filter list, with the current month included.
        /// </summary>
        private readonly int _yearList = 12;
        /// <summary>
        /// Upper bound of the padding loop, which starts at 1, so a short chart gets four blank
        /// bars.
        /// </summary>
        private readonly int _addBarChart = 5;
        public MoodHistoryViewModel(INavigationService navigationService, IPageDialogService dialogService, IApiService apiService,
            ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            _dialogService = dialogService;
            
            Title = "Mood history";

            SelectedTab = TabBar.Tab.Mood;

            LowLevel = 0;
            HighLevel = 10;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (FilterMoodList == null)
                GetMonthYearStaticList();
            if (parameters["SelectedMoodMonth"] != null)
            {
                // Clearing the backing field first makes SetProperty see a change even when the
                // same month is passed again, so the data reloads on every visit that carries the
                // parameter.
                selectedFilterMoodList =
                    null;
                SelectedFilterMoodList = parameters["SelectedMoodMonth"].ToString();
            }
        }

        public string SelectedFilterMoodList
        {
            get => selectedFilterMoodList;
            set
            {
                if (SetProperty(ref selectedFilterMoodList, value))
                {
                    selectedFilterMoodList = value;
                    {
                        // The text is one of the culture-formatted MMMM yyyy entries and is parsed
                        // back with the current culture; a null value gives DateTime.MinValue.
                        GetMoodValues(Convert.ToDateTime(selectedFilterMoodList));
                    }
                }
            }
        }


        public List<string> FilterMoodList
        {
            get => filterMoodList;
            set => SetProperty(ref filterMoodList, value);
        }

        private void GetMonthYearStaticList()
        {
            var lst = new List<string>();


            // The current month comes first, then the eleven before it: if today falls in March,
            // the list runs from March back to April of the previous year.
            lst.Add(DateTime.Today.ToString("MMMM yyyy"));

            for (var i = 1; i < _yearList; i++)
            {
                lst.Add(DateTime.Today.AddMonths(-i).ToString("MMMM yyyy"));
            }

            FilterMoodList = lst.ToList();
        }

        private async Task GetMoodValuesList(DateTime? monthYear)
        {
            var myDate = monthYear ?? DateTime.Today;
            // The month is sent as yyyy-MM in the invariant culture, so March goes out as the year
            // plus -03 whatever the phone's language.
            var theDate = myDate.ToString("yyyy-MM", CultureInfo.InvariantCulture);
            string url = $"centaur/ObservationByPatientMoodByMonthYear?caseId={CaseId}&date={theDate}";
            List<CentaurObservation> moodList =
                await JsonToObject<List<CentaurObservation>>.GetAsync(_apiService, url);
            List<CategoricalData> graphData = new List<CategoricalData>();
            List<CategoricalData> listData = new List<CategoricalData>();
            int iCat = 0;
            if (moodList != null)
            {
                foreach (var o in moodList)
                {
                    // Bars are numbered 1, 2, 3 and so on in response order before the reverse, so
                    // the last observation returned ends up first on the chart.
                    iCat += 1;
                    graphData.Add(new CategoricalData() { Value = Convert.ToDouble(o.Value), Category = iCat });
                    listData.Add(new CategoricalData() { Value = Convert.ToDouble(o.Value), Category = o.Date.ToString("MMMM d, yyyy") });
                }
                graphData.Reverse();
                // add blank data to bargraph to keep visual appeal
                if (graphData.Count > 0 && graphData.Count < 6)
                {
                    // Only charts with 1 to 5 real bars get padding: four bars with categories 1
                    // to 4 and no value are appended.
                    for (int i = 1; i < _addBarChart; i++)
                    {
                        graphData.Add(new CategoricalData() { Category = i });
                    }
                }
                BarChartValues = graphData;
                MoodListValues = listData;
                // The year 0001 test suppresses the message for DateTime.MinValue; any other empty
                // month gets a message naming that month and year.
                MoodText = MoodListValues.Count == 0 && myDate.ToString("yyyy") != "0001" ? "No mood history for " + myDate.ToString("MMMM yyyy") : "";
            }
            else
            {
                BarChartValues = graphData;
                MoodListValues = listData;
                MoodText = myDate.ToString("yyyy") != "0001" ? "No mood history for " + myDate.ToString("MMMM yyyy") : "";
            }
        }
        private void GetMoodValues(DateTime? monthYear)
        {
            // This is called from a property setter, which cannot await, so the load runs
            // unawaited and any exception is routed to TaskUtilities with ErrorType.Generic.
            TaskUtilities.FireAndForgetSafeAsync(GetMoodValuesList(monthYear), this, navigationParameters, ErrorType.Generic);
        }

        public List<CategoricalData> BarChartValues
        {
            get => barChartValues;
            set => SetProperty(ref barChartValues, value);
        }
        public List<CategoricalData> MoodListValues
        {
            get => moodListValues;
            set => SetProperty(ref moodListValues, value);
        }

        public int HighLevel { get; set; }
        public int LowLevel { get; set; }
        public string MoodText
        {
            get => moodText;
            set => SetProperty(ref moodText, value);
        }
    }
}
