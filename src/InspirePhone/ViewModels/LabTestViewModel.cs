/*
 * Collects one result for a plan item and posts it to the server as an observation. When the page
 * is navigated to, the item id from the navigation parameters is looked up in the local database.
 * The item's type decides which inputs appear and how ValidateEntry enables the submit button: one
 * or two regex-checked text values, a picked exam result, or only a date. Each change to a result
 * value re-runs ValidateEntry, so ItemType and RegExpression must be set before input arrives.
 * AddCommand builds the observation from the entered values and TestDate, posts it, records the
 * card name in the session and navigates away.
 */
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Linq;
using InspirePhone.Helpers;
using System.Text.RegularExpressions;
using InspireShared.CentaurModels;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using InspireShared;
using InspirePhone.Interfaces;
using InspirePhone.Models;

namespace InspirePhone.ViewModels
{
    public class LabTestViewModel : BaseViewModel
    {
        private readonly IPageDialogService _dialogService;
        private readonly ILocalDbService _localDbService;
        /// <summary>
        /// Left at DateTime.MinValue until a date is set; the TestDate getter treats that value as
        /// unset.
        /// </summary>
        private DateTime testDate;
        private bool enableButton;
        private string submitResult;
        private string prefix;
        private string testExamName;
        private string unitOfMeasure;
        private string advice;
        private bool testExamResultVisible;
        private string testExamResult;
        private string errorTestResult;
        private string testExamResultLabel;
        private bool testExamResult2Visible;
        private string testExamResult2;
        private string errorTestResult2;
        private string testExamResult2Label;
        private bool cancerExamResultVisible;
        private bool enableMultiSelect;
        private bool showOtherEntry;

        public LabTestViewModel(INavigationService navigationService, IPageDialogService dialogService, IApiService apiService, ILocalDbService localDbService)
            : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;

            Title = "Enter result";

            EnableMultiSelect = false;
            ExamResultItems = new SelectableObservableCollection<string>();
        }

        public string CardName { get; set; }

        public string NavigateFromPage { get; set; }

        public DateTime TestDate
        {
            get
            {
                // Until a date is chosen, the current time is returned and read anew on each get.
                // An untouched picker therefore shows today, and the posted observation carries
                // the time of submission.
                return testDate == DateTime.MinValue ? DateTime.Now : testDate;
            }

            set
            {
                SetProperty(ref testDate, value);
            }
        }

        public bool EnableButton
        {
            get
            {
                return enableButton;
            }
            set
            {
                SetProperty(ref enableButton, value);
            }
        }

        public string SubmitResult
        {
            get
            {
                return submitResult;
            }
            set
            {
                SetProperty(ref submitResult, value);
            }
        }

        /// <summary>
        /// Command To Close current view
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                // Each read of the property builds a new Command; it only pops this page and posts
                // nothing.
                return new Command(async () => await _navigationService.GoBackAsync());
            }
        }

        //add result
        public ICommand AddCommand
        {
            get
            {
                // The Command has no can-execute check, so EnableButton gates submission only
                // through whatever the view binds it to.
                return new Command(async () => await AddButtonTapped().FireSafeAsync(this, navigationParameters));
            }
        }

        /// <summary>
        /// Being async void, the method returns to Prism at the first await, and the properties
        /// below are filled in later, when the item lookup completes.
        /// </summary>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            
            // Convert.ToInt32 accepts the parameter whether it was passed as a number or as
            // numeric text.
            var mhapItemId = Convert.ToInt32(parameters["mhapItemId"]);

            var mhapItem = await GetMhapItem(mhapItemId);

            Prefix = mhapItem.Prefix;
            TestExamName = mhapItem.Title;
            UnitOfMeasure = mhapItem.UnitOfMeasure;
            RegExpression = mhapItem.RegExpression;
            ItemType = mhapItem.ItemType;
            // Advice text is kept only for these three prefixes; for every other item it is set to
            // null.
            Advice = Prefix == "Kidney function blood test" || Prefix == "Thyroid function blood test" || Prefix == "Liver function blood test" ? mhapItem.AdviceNormal : null;
            ValidationMessage = mhapItem.ValidationMessage;
            SubmitResult = "Add Result";
            // A missing card name becomes empty, which AddButtonTapped reads as a post without a
            // card name.
            CardName = parameters["cardName"] != null ? parameters["cardName"].ToString() : string.Empty;
            NavigateFromPage = parameters["navigatefrom"] != null ? parameters["navigatefrom"].ToString() : null;

            // MhapViewModel.GoToPage sends MhapParam as "MhapPage", and it overrides navigatefrom,
            // so after submitting, the user returns to the plan page instead of going back.
            if (parameters["MhapParam"] != null)
            {
                NavigateFromPage = parameters["MhapParam"].ToString();
            }

            // The four known item types set visibility and labels. Any other type leaves both
            // fields hidden, since they default to false, and ValidateEntry then enables the
            // button.
            if (ItemType == "DateCompleted")
            {
                TestExamResultVisible = false;
                TestExamResult2Visible = false;
                SubmitResult = "Add";
            }
            else if (ItemType == "LabTestTwoValues")
            {
                TestExamResultVisible = true;
                TestExamResult2Visible = true;

                TestExamResultLabel = "Systolic";
                TestExamResult2Label = "Diastolic";
            }
            else if (ItemType == "LabTestOneValue")
            {
                TestExamResultVisible = true;
                TestExamResult2Visible = false;

                TestExamResultLabel = "Test result";
            }
            else if (ItemType == "CancerExam")
            {
                // Exam choices are loaded before the list is made visible.
                await GetExamResultItems();

                CancerExamResultVisible = true;
                TestExamResultVisible = false;
                TestExamResult2Visible = false;
            }

            // Sets the initial button state. With both results still null, the lab-test types
            // start disabled and show no error, while DateCompleted starts enabled.
            ValidateEntry();
        }

        /// <summary>
        /// Value and Value2 are sent as entered, so they are null for DateCompleted items. For
        /// CancerExam items, Value holds the last exam item tapped.
        /// </summary>
        private async Task AddButtonTapped()
        {
            // CaseId is the string held by the base view model; Convert.ToInt32 gives 0 for null
            // and throws on non-numeric text.
            var caseId = Convert.ToInt32(CaseId);
            var centaurObservation = new CentaurObservation
            {
                CaseId = caseId,
                Type = TestExamName,
                Value = TestExamResult,
                Value2 = TestExamResult2,
                Date = TestDate,
            };

            // The card name, when present, goes on the query string; otherwise the plain endpoint
            // is used.
            if (!string.IsNullOrEmpty(CardName))
            {
                await JsonToObject<CentaurObservation>.PostAsync(_apiService, $"centaur/Observation?cardName={CardName}", JsonConvert.SerializeObject(centaurObservation));
            }
            else
            {
                await JsonToObject<CentaurObservation>.PostAsync(_apiService, "centaur/Observation", JsonConvert.SerializeObject(centaurObservation));
            }
            // Records which card's task was just completed, or empty when no card name came in.
            SessionHelper.DailyTaskCompleted = !string.IsNullOrEmpty(CardName) ? CardName : string.Empty;

            // Returns to the page named by navigatefrom or MhapParam, passing false for modal
            // navigation; with neither set, it just goes back.
            if (NavigateFromPage != null)
            {
                await _navigationService.NavigateAsync(NavigateFromPage, null, false);
            }
            else
            {
                await _navigationService.GoBackAsync();
            }
        }

        /// <summary>
        /// Sets EnableButton and the error texts from the current ItemType, reading the backing
        /// fields directly. It runs after each result change and once at the end of navigation.
        /// </summary>
        private void ValidateEntry()
        {
            if (ItemType == "LabTestTwoValues")
            {
                // A null value counts as invalid but never as an error. IsMatch succeeds if the
                // pattern matches anywhere in the text, unless RegExpression is anchored. It
                // throws RegexMatchTimeoutException when matching runs past 250 ms.
                var resultIsValid = testExamResult != null && Regex.IsMatch(testExamResult, RegExpression, RegexOptions.None, TimeSpan.FromMilliseconds(250));               
                var result2IsValid = testExamResult2 != null && Regex.IsMatch(testExamResult2, RegExpression, RegexOptions.None, TimeSpan.FromMilliseconds(250));

                EnableButton = resultIsValid && result2IsValid;

                // An error shows only for a value that was entered and fails. Example: systolic
                // "120" matching and diastolic still null gives a disabled button with both error
                // texts empty.
                ErrorTestResult = !EnableButton && !resultIsValid && testExamResult != null ? ValidationMessage : string.Empty;
                ErrorTestResult2 = !EnableButton && !result2IsValid && testExamResult2 != null ? ValidationMessage : string.Empty;
            }
            else if (ItemType == "LabTestOneValue")
            {
                EnableButton = testExamResult != null && Regex.IsMatch(testExamResult, RegExpression, RegexOptions.None, TimeSpan.FromMilliseconds(250));
                ErrorTestResult = !EnableButton && testExamResult != null ? ValidationMessage : string.Empty;
            }
            else if (ItemType == "CancerExam")
            {
                // Enabled as soon as at least one exam item is selected, whatever TestExamResult
                // holds.
                EnableButton = ExamResultItems.SelectedItems.Count() > 0;
            }
            else
            {
                // DateCompleted and unrecognised types need no typed value, so submission is
                // always allowed.
                EnableButton = true;
            }
        }

        public string Prefix
        {
            get
            {
                return prefix;
            }

            set
            {
                SetProperty(ref prefix, value);
            }
        }

        public string TestExamName
        {
            get
            {
                return testExamName;
            }

            set
            {
                SetProperty(ref testExamName, value);
            }
        }

        public string UnitOfMeasure
        {
            get
            {
                return unitOfMeasure;
            }

            set
            {
                SetProperty(ref unitOfMeasure, value);
            }
        }

        /// <summary>
        /// These are plain properties without change notification; OnNavigatingTo sets them before
        /// ValidateEntry reads them.
        /// </summary>
        public string RegExpression { get; set; }

        public string ItemType { get; set; }

        public string Advice
        {
            get
            {
                return advice;
            }
            set
            {
                SetProperty(ref advice, value);
            }
        }

        public string ValidationMessage { get; set; }

        public bool TestExamResultVisible
        {
            get
            {
                return testExamResultVisible;
            }
            set
            {
                SetProperty(ref testExamResultVisible, value);
            }
        }
        public string TestExamResult
        {
            get
            {
                return testExamResult;
            }
            set
            {
                // Validation re-runs only when the value actually changes, since SetProperty
                // returns false for an equal value.
                if (SetProperty(ref testExamResult, value))
                {
                    testExamResult = value;

                    ValidateEntry();
                }
            }
        }
        public string ErrorTestResult
        {
            get
            {
                return errorTestResult;
            }
            set
            {
                SetProperty(ref errorTestResult, value);
            }
        }

        public string TestExamResultLabel
        {
            get
            {
                return testExamResultLabel;
            }
            set
            {
                SetProperty(ref testExamResultLabel, value);
            }
        }

        public bool TestExamResult2Visible
        {
            get
            {
                return testExamResult2Visible;
            }
            set
            {
                SetProperty(ref testExamResult2Visible, value);
            }
        }
        public string TestExamResult2
        {
            get
            {
                return testExamResult2;
            }
            set
            {
                if (SetProperty(ref testExamResult2, value))
                {
                    testExamResult2 = value;

                    ValidateEntry();
                }
            }
        }
        public string ErrorTestResult2
        {
            get
            {
                return errorTestResult2;
            }
            set
            {
                SetProperty(ref errorTestResult2, value);
            }
        }

        public string TestExamResult2Label
        {
            get
            {
                return testExamResult2Label;
            }
            set
            {
                if (SetProperty(ref testExamResult2Label, value))
                {
                    testExamResult2Label = value;
                }
            }
        }

        /// <summary>
        /// Filled with exam result titles for CancerExam items; the number of selected entries
        /// decides whether the button is enabled.
        /// </summary>
        public SelectableObservableCollection<string> ExamResultItems { get; set; }

        public ICommand ExamItemCommand {
            get
            {
                return new Command<SelectableItem>(ExamItemTapped);
            }
        }

        public bool CancerExamResultVisible
        {
            get
            {
                return cancerExamResultVisible;
            }
            set
            {
                SetProperty(ref cancerExamResultVisible, value);
            }
        }

        public bool EnableMultiSelect
        {
            get
            {
                return enableMultiSelect;
            }
            set
            {
                SetProperty(ref enableMultiSelect, value);
            }
        }

        public bool ShowOtherEntry
        {
            get
            {
                return showOtherEntry;
            }
            set
            {
                SetProperty(ref showOtherEntry, value);
            }
        }

        /// <summary>
        /// Copies the tapped item's data into TestExamResult even when the tap deselects it, so the
        /// posted value is the last item touched.
        /// </summary>
        private void ExamItemTapped(SelectableItem item)
        {
            TestExamResult = item.Data.ToString();

            // The Other entry appears only when Other is tapped and ends up selected; a tap on any
            // other item hides it.
            if (item.Data.Equals("Other") && true.Equals(item?.IsSelected))
            {
                ShowOtherEntry = true;
            }
            else
            {
                ShowOtherEntry = false;
            }

            // This call is needed because the TestExamResult setter skips validation when the same
            // item is tapped twice, yet the selection count has still changed.
            ValidateEntry();
        }

        //get lab test examn results   
        private async Task GetExamResultItems()
        {
            // The database read runs on a worker thread, and the titles are appended afterwards to
            // whatever the collection already holds.
            var examItems = await Task.Run(() => _localDbService.GetSetsByName("ExamResult").Select(x => x.Title).ToList());
            foreach (string item in examItems)
            {
                ExamResultItems.Add(item);
            }
        }

        private async Task<MhapItems> GetMhapItem(int id)
        {
            // Runs the local lookup off the calling thread; OnNavigatingTo reads the item's fields
            // without a null check.
            return await Task.Run(() => _localDbService.GetMhapItem(id));
        }
    }
}
