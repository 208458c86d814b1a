/*
 * Fills a lab test detail page for one Mhap item. The item's title and text come from the local
 * database, and the API is asked for at most ten observations for the current case. The first
 * observation sets the headline values, advice and result icon, and every observation becomes a
 * row in the history list. Items whose prefix names kidney, thyroid or liver show advice without
 * an icon; others show a check or exclamation icon based on the interpretation. With no
 * observations the page shows "No result".
 */
using InspirePhone.Controls;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using InspireShared.Models;
using InspireShared.SimsModels;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class LabTestDetailsViewModel : TabbedBaseViewModel, Interfaces.INavBarAware
    {
        readonly IPageDialogService _dialogService;
        readonly ILocalDbService _localDbService;

        private string line1Body;
        private string line2Body;
        private bool showLine2;
        private string value1;
        private string value2;
        private string testResultUnitOfMeasure;
        private string advice;
        private bool showIconCheck;
        private bool showIconExclamation;
        private Color iconColor;
        private bool showAdviceSectionWithIcon;
        private bool showAdviceSectionWithoutIcon;
        /// <summary>
        /// Set to "2" when the advice has no icon and to "1" when it has one.
        /// </summary>
        private string mergeAdviceColumn;
        /// <summary>
        /// One row per observation, built in GetObservations.
        /// </summary>
        private ObservableCollection<InspirePhone.Models.TestResultsHistory> testResultsHistoryItems;

        public bool ShowBackButton => true;

        public LabTestDetailsViewModel(
            INavigationService navigationService,
            IPageDialogService dialogService,
            IApiService apiService,
            ILocalDbService localDbService) : base(navigationService, apiService)
        {
            Title = "My Health Action Plan";
            _dialogService = dialogService;
            _localDbService = localDbService;
        }

        public string Line1Body
        {
            get => line1Body;
            set => SetProperty(ref line1Body, value);
        }

        public string Line2Body
        {
            get => line2Body;
            set => SetProperty(ref line2Body, value);
        }

        public bool ShowLine2
        {
            get => showLine2;
            set => SetProperty(ref showLine2, value);
        }

        public string Value1
        {
            get => value1;
            set => SetProperty(ref value1, value);
        }

        public string Value2
        {
            get => value2;
            set => SetProperty(ref value2, value);
        }

        public string TestResultUnitOfMeasure
        {
            get => testResultUnitOfMeasure;
            set => SetProperty(ref testResultUnitOfMeasure, value);
        }

        public string Advice
        {
            get => advice;
            set => SetProperty(ref advice, value);
        }

        public bool ShowIconCheck
        {
            get => showIconCheck;
            set => SetProperty(ref showIconCheck, value);
        }

        public bool ShowIconExclamation
        {
            get => showIconExclamation;
            set => SetProperty(ref showIconExclamation, value);
        }

        public Color IconColor
        {
            get => iconColor;
            set => SetProperty(ref iconColor, value);
        }


        public bool ShowAdviceSectionWithIcon
        {
            get => showAdviceSectionWithIcon;
            set => SetProperty(ref showAdviceSectionWithIcon, value);
        }

        public bool ShowAdviceSectionWithoutIcon
        {
            get => showAdviceSectionWithoutIcon;
            set => SetProperty(ref showAdviceSectionWithoutIcon, value);
        }

        public string MergeAdviceColumn
        {
            get => mergeAdviceColumn;
            set => SetProperty(ref mergeAdviceColumn, value);
        }

        public ObservableCollection<InspirePhone.Models.TestResultsHistory> TestResultsHistoryItems
        {
            get => testResultsHistoryItems;
            set => SetProperty(ref testResultsHistoryItems, value);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Convert.ToInt32 turns a missing (null) parameter into 0.
            var mhapItemId = Convert.ToInt32(parameters["mhapItemId"]);

            MhapItems rec = _localDbService.GetMhapItem(mhapItemId);
            // Title and text are set before the API call, so they show while the observations
            // load.
            Title = rec.Title;
            Line1Body = rec.Line1Body;
            Line2Body = rec.Line2Body;

            await TaskUtilities.FireSafeAsync(GetObservations(CaseId, mhapItemId, rec), this, parameters);
        }

        private async Task GetObservations(string caseId, int mhapItemId, MhapItems rec)
        {
            // The query uses the CaseId property and asks for at most ten rows.
            string url = $"centaur/ObservationByPatient?caseId={CaseId}&mhapItemId={mhapItemId}&maxRows=10";
            List<CentaurObservation> observations = await JsonToObject<List<CentaurObservation>>.GetAsync(_apiService, url);

            if (observations != null && observations.Count > 0)
            {
                // The headline uses only the first observation, and its unit is applied to both
                // values.
                TestResultUnitOfMeasure = observations[0].UnitOfMeasure;

                Value1 = observations[0].Value;
                if (!string.IsNullOrEmpty(Value1))
                {
                    // The unit is appended only to a non-empty value, e.g. "6.1" with unit
                    // "mmol/L" becomes "6.1 mmol/L".
                    Value1 = Value1 + " " + TestResultUnitOfMeasure;
                }
                Value2 = observations[0].Value2;
                //Handle ACR Urine test with two results: Micro-albumin and Creatine 
                if (!string.IsNullOrEmpty(Value2))
                {
                    Value2 = Value2 + " " + TestResultUnitOfMeasure;
                    ShowLine2 = true;
                }
                else
                {
                    ShowLine2 = false;
                }
                Advice = observations[0].Advice;

                ShowAdviceSectionWithIcon = string.IsNullOrEmpty(Advice) ? false : true;

                // A null Prefix takes the same icon path as a prefix that contains none of the
                // three words.
                if(rec.Prefix != null)
                {
                    // Lower-casing makes the match case-insensitive, and any substring counts, so
                    // a prefix such as "Liver function" matches.
                    if (rec.Prefix.ToLower().Contains("kidney") ||
                        rec.Prefix.ToLower().Contains("thyroid") ||
                        rec.Prefix.ToLower().Contains("liver"))
                    {
                        // Advice for these items uses the section without an icon, and both icons
                        // stay hidden whatever the interpretation.
                        ShowAdviceSectionWithoutIcon = true;
                        ShowAdviceSectionWithIcon = false;

                        ShowIconCheck = false;
                        ShowIconExclamation = false;
                        MergeAdviceColumn = "2";
                    }
                    else
                    {
                        ShowAdviceSectionWithoutIcon = false;
                        ShowAdviceSectionWithIcon = true;

                        MergeAdviceColumn = "1";
                        // Only "Normal" and "Abnormal" set the icon; any other interpretation
                        // leaves the icon flags and color as they were.
                        switch (observations[0].Interpretation)
                        {
                            case "Normal":
                                ShowIconCheck = true;
                                ShowIconExclamation = false;

                                IconColor = Color.FromHex("#19bb82");
                                break;
                            case "Abnormal":
                                ShowIconExclamation = true;
                                ShowIconCheck = false;

                                IconColor = Color.FromHex("#fe7066");
                                break;
                        }
                    }
                }
                else
                {
                    ShowAdviceSectionWithoutIcon = false;
                    ShowAdviceSectionWithIcon = true;

                    MergeAdviceColumn = "1";
                    switch (observations[0].Interpretation)
                    {
                        case "Normal":
                            ShowIconCheck = true;
                            ShowIconExclamation = false;

                            IconColor = Color.FromHex("#19bb82");
                            break;
                        case "Abnormal":
                            ShowIconExclamation = true;
                            ShowIconCheck = false;

                            IconColor = Color.FromHex("#fe7066");
                            break;
                    }
                }

                // A new collection is assigned first and then filled, so the bound list receives
                // each row as a separate add.
                TestResultsHistoryItems = new ObservableCollection<InspirePhone.Models.TestResultsHistory>();

                string value = "";
                string date = "";
                string rowColour = "";

                List<InspirePhone.Models.TestResultsHistory> testResultsHistoryList = new List<InspirePhone.Models.TestResultsHistory>();

                int index = 0;
                foreach (CentaurObservation observation in observations)
                {
                    if (!string.IsNullOrEmpty(observation.Value2))
                    {
                        // Two-value results read "value / value2 unit" and use each observation's
                        // own unit, unlike the headline, which uses the first one's.
                        value = observation.Value + " / " + observation.Value2 + " " + observation.UnitOfMeasure;
                    }
                    else
                    {
                        value = observation.Value + " " + observation.UnitOfMeasure;
                    }

                    // Dates use the full month name, a two-digit day and a four-digit year.
                    date = observation.Date.ToString("MMMM dd, yyyy");

                    // index is incremented before the test, so rows 1, 3 and 5 get the first
                    // colour and rows 2 and 4 the second.
                    if ((index = index + 1) % 2 != 0)
                    {
                        rowColour = "#f5f5f5";
                    }
                    else
                    {
                        rowColour = "#ffffff";
                    }
                    
                    testResultsHistoryList.Add(new InspirePhone.Models.TestResultsHistory(value, date, rowColour));
                }

                foreach (InspirePhone.Models.TestResultsHistory testResultsHistory in testResultsHistoryList)
                {
                    TestResultsHistoryItems.Add(testResultsHistory);
                }
            }
            else
            {
                // With no observations, the history list keeps its previous value and the advice
                // section with the icon is hidden.
                if (observations == null || observations.Count == 0)
                {
                    ShowAdviceSectionWithIcon = false;
                    Value1 = "No result";
                }
            }
        }
    }
}
