/*
 * Adds or edits one custom item, either a "Bothers" entry or a "SmallStep" entry, depending on the
 * customType navigation parameter. The type chooses the heading, the example text and which
 * MoodFlowData list the entered text is checked against for duplicates. With an fhirId parameter
 * the page edits an existing condition: it sends a PUT and renames the old text in MoodFlowData's
 * lists. Without one it sends a POST and passes the new text back as "addedCustomItem". Both exits
 * go back with the shared MoodFlowData.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared;
using InspireShared.CentaurModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    /// <summary>
    /// Shares MoodFlowData with the other mood-flow pages through navigation parameters.
    /// </summary>
    public class BothersAddViewModel : MoodFlowViewModel, INavBarAware
    {
        readonly IPageDialogService _dialogService;
        readonly ILocalDbService _localDbService;
        private string bothersAddHead;
        private bool isAddButtonEnabled;
        private string submitResult;
        private string customItemText;
        private string exampleText;

        /// <summary>
        /// Positive only when an existing condition is being edited, which decides between update
        /// and add.
        /// </summary>
        int conditionId;
        string conditionText;
        string customType;
        string navFrom;

        public bool ShowBackButton => false;

        public BothersAddViewModel(INavigationService navigationService,
            IPageDialogService dialogService,
            IApiService apiService,
                             ILocalDbService localDbService)
            : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;
            Title = "Add Bothers";

            IsAddButtonEnabled = false;
        }  

        public string BothersAddHead { get => bothersAddHead; set => SetProperty(ref bothersAddHead, value); }
        public bool IsAddButtonEnabled { get => isAddButtonEnabled; set => SetProperty(ref isAddButtonEnabled, value); }
        public string SubmitResult { get => submitResult; set => SetProperty(ref submitResult, value); }
        public string CustomItemText {
            get => customItemText; 
            set 
            {
                if (SetProperty(ref customItemText, value))
                {
                    // Recomputed on every text change, so the Add button follows the current text.
                    IsAddButtonEnabled = IsCustomItemTextValid(customItemText);                    
                }                
            } 
        }
        public string ExampleText { get => exampleText; set => SetProperty(ref exampleText, value); }

        public ICommand BackCommand =>
            new Command(async () => await BackButtonTapped());

        public ICommand AddCommand =>
            new Command(async () => await AddButtonTapped().FireSafeAsync(this, navigationParameters));

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            SubmitResult = "Add";
            // Must be set before CustomItemText below, because the validation reads customType.
            customType = parameters["customType"]?.ToString();

            switch (customType)
            {
                case "Bothers":
                    BothersAddHead = "Whats bothering you?";
                    ExampleText = "Example: Insomnia";
                    break;
                case "SmallStep":
                    BothersAddHead = "Add your own small step";
                    ExampleText = "Example: Go to the aquarium";
                    break;
                default:
                    // Any other type leaves the heading and example text unchanged, and validation
                    // always fails for it.
                    break;
            }

            if (parameters["fhirId"] != null)
            {
                conditionId = Convert.ToInt32(parameters["fhirId"]);
                conditionText = parameters["text"].ToString();
                navFrom = parameters["navigatedFrom"].ToString();

                // When editing, the existing text is loaded. If it is already in the matching
                // list, the duplicate check keeps Add disabled until the text changes.
                CustomItemText = conditionText;

                // The update label comes from the page that opened this one, not from customType.
                if (navFrom.Contains("Bothers"))
                {
                    SubmitResult = "Update custom bother";
                }
                else
                {
                    SubmitResult = "Update custom small step";
                }                
            }        
        }

        private async Task AddButtonTapped()
        {
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData }
            };

            var condition = new CentaurCondition
            {
                Id = conditionId > 0 ? conditionId.ToString() : string.Empty,
                CaseId = CaseId,
                AssertedDate = DateTime.Today,
                SetsId = 0,
                Text = CustomItemText,
                Type = customType
            };

            if (conditionId > 0) //update
            {
                var updatedCondition = await JsonToObject<CentaurCondition>.PutAsync(_apiService, "centaur/Condition/",
                    JsonConvert.SerializeObject(condition));

                navParams.Add("navigatedFrom", navFrom);

                if (customType == "Bothers")
                {
                    // FindIndex finds only the first exact match. When the old text is absent,
                    // index is -1 and that list is left unchanged.
                    int index = MoodFlowData.AllBothersList.FindIndex(x => x == conditionText);

                    if (index != -1)
                        MoodFlowData.AllBothersList[index] = updatedCondition.Text;

                    int index2 = MoodFlowData.SelectedBothers.FindIndex(x => x == conditionText);

                    if (index2 != -1)
                        MoodFlowData.SelectedBothers[index2] = updatedCondition.Text;
                }
                else
                {
                    var index = MoodFlowData.CustomSmallStepsList.FindIndex(x => x == conditionText);

                    if (index != -1)
                    {
                        MoodFlowData.CustomSmallStepsList[index] = updatedCondition.Text;
                    }

                    // The selected small step is renamed only when it was the edited item.
                    if (MoodFlowData.SelectedSmallStep == conditionText)
                    {
                        MoodFlowData.SelectedSmallStep = updatedCondition.Text;
                    }
                }
            }
            else //add
            {
                var newCondition = await JsonToObject<CentaurCondition>.PostAsync(_apiService, "centaur/Condition",
                    JsonConvert.SerializeObject(condition));

                // The caller receives the server's returned text so it can add the new item to its
                // own list.
                navParams.Add("addedCustomItem", newCondition.Text);
            }

            await _navigationService.GoBackAsync(navParams);
        }

        private async Task BackButtonTapped()
        {
            // Going back without saving still returns the shared flow data and the original source
            // page.
            var navParams = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData },
                { "navigatedFrom", navFrom }
            };

            await _navigationService.GoBackAsync(navParams);
        }

        private bool IsCustomItemTextValid(string customText)
        {
            switch (customType)
            {
                case "Bothers":
                    // Whitespace-only text is rejected. The duplicate check compares the untrimmed
                    // text exactly, so "Insomnia " does not match "Insomnia".
                    return customText.Trim().Length == 0 ? false : !MoodFlowData.AllBothersList.Contains(customText);                    
                case "SmallStep":
                    return customText.Trim().Length == 0 ? false : !MoodFlowData.CustomSmallStepsList.Contains(customText);
                default:
                    return false;
            }
        }
    }
}
