/*
 * Feeds a bar chart of the current month's mood values and links to the mood history page.
 * PopulateChart sets IsBusy around GetMoodValues, which fetches this month's observations for
 * CaseId from the API. It numbers the results, reverses them and pads short lists before assigning
 * Values, which notifies through SetProperty.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.ViewModels;
using InspireShared.Models;
using Prism.Navigation;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using InspireShared.CentaurModels;

namespace InspirePhone.ViewCellModels
{
    public class BarChartCellModel : BaseViewModel
    {
        readonly ILocalDbService _localDbService;

        /// <summary>
        /// Padding loop bound: the loop runs j from 1 to 4, so a short chart gets four extra bars.
        /// </summary>
        readonly int _addBarChart = 5;
        List<CategoricalData> values;

        internal BarChartCellModel(INavigationService navigationService, IApiService apiService, ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            // The default 0–10 range bounds the chart. LowLevel and HighLevel are plain properties
            // and raise no change notification.
            LowLevel = 0;
            HighLevel = 10;
            MoreDetailsText = "Past results";
        }

        public List<CategoricalData> Values
        {
            get => values;
            set => SetProperty(ref values, value);
        }
        public int HighLevel { get; set; }
        public int LowLevel { get; set; }

        string moreDetailsText;
        public string MoreDetailsText
        {
            get => moreDetailsText;
            set => SetProperty(ref moreDetailsText, value);
        }

        public ICommand MoreDetails
        {
            get
            {
                // Each read of MoreDetails builds a new Command.
                return new Command(async () =>
                {
                    var navParams = new NavigationParameters
                    {
                        {
                            "SelectedMoodMonth", DateTime.Today.ToString("MMMM yyyy")
                        }
                    };

                    await _navigationService.NavigateAsync("MoodHistoryPage", navParams);
                });
            }
        }

        public async Task PopulateChart()
        {
            IsBusy = true;
            await GetMoodValues();
            IsBusy = false;
        }

        async Task GetMoodValues()
        {
            // The invariant culture keeps the query's year and month in Gregorian digits, for
            // example "2024-03".
            var date = DateTime.Today.ToString("yyyy-MM", CultureInfo.InvariantCulture);
            var url = $"centaur/ObservationByPatientMoodByMonthYear?caseId={CaseId}&date={date}";

            var items = await JsonToObject<List<CentaurObservation>>.GetAsync(_apiService, url);

            // A null result leaves Values unchanged, while an empty list sets Values to an empty
            // chart.
            if (items == null) return;

            List<CategoricalData> chartMoods = new List<CategoricalData>();
            var x = 0;
            foreach (var item in items)
            {
                x++;
                chartMoods.Add(new CategoricalData
                {
                    Value = Convert.ToDouble(item.Value),
                    Category = x
                });
            }

            // After reversal the categories run downward: three results give categories 3, 2, 1.
            chartMoods.Reverse();

            // Between one and five results, four placeholder bars with categories 1 to 4 and no
            // Value set are appended. Three results become categories 3, 2, 1, 1, 2, 3, 4. Six or
            // more are left as they are.
            if(chartMoods.Count > 0 && chartMoods.Count < 6)
            {
                for(var j = 1; j < _addBarChart; j++)
                {
                    chartMoods.Add(new CategoricalData { Category = j});
                }
            }
            
            Values = chartMoods;
        }
    }
}
