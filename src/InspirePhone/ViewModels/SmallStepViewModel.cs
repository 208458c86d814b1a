/*
 * Drives the small-step choice in the mood flow. On first arrival it loads category titles from
 * the local database, then builds one list of step titles per category, replacing the last list
 * with the user's custom steps fetched from the API. Tapping a step keeps a single selection and
 * enables Next. Next saves the flow's earlier answers and the chosen step as a goal, then moves on
 * carrying MoodFlowData. The add and edit commands copy the custom list and the selection into
 * MoodFlowData before leaving, and OnNavigatedTo reads them back on return; the custom steps are
 * kept as the last collection, which several methods depend on.
 */
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    /// <summary>
    /// Reads and writes the inherited MoodFlowData, which carries the flow's answers and saved IDs
    /// from page to page.
    /// </summary>
    public class SmallStepViewModel : MoodFlowViewModel, INavBarAware
    {
        private readonly IPageDialogService _dialogService;
        private readonly ILocalDbService _localDbService;

        // Backing fields
        private FormattedString smallStepHeader;
        /// <summary>
        /// One title per distinct category ID; by position it matches the step collections in
        /// SmallStepCategoryItemsList.
        /// </summary>
        private ObservableCollection<string> smallStepCategoryList;
        /// <summary>
        /// One selectable collection of step titles per category; the last collection holds the
        /// user's custom steps.
        /// </summary>
        private ObservableCollection<SelectableObservableCollection<string>> smallStepCategoryItemsList;
        private bool isNextButtonEnabled;

        /// <summary>
        /// Constant true, reported through INavBarAware so this page offers a back button.
        /// </summary>
        public bool ShowBackButton => true;

        // Visable fields
        public FormattedString SmallStepHeader
        {
            get { return smallStepHeader; }
            set { SetProperty(ref smallStepHeader, value); }
        }

        /// <summary>
        /// Raw sets from the local database, which may repeat an ID; both loaders de-duplicate by
        /// ID and keep the first set for each ID.
        /// </summary>
        private List<Sets> SmallStepCategorySet { get; set; }

        public ObservableCollection<string> SmallStepCategoryList
        {
            get { return smallStepCategoryList; }
            set { SetProperty(ref smallStepCategoryList, value); }
        }

        public ObservableCollection<SelectableObservableCollection<string>> SmallStepCategoryItemsList
        {
            get { return smallStepCategoryItemsList; }
            set { SetProperty(ref smallStepCategoryItemsList, value); }
        }

        /// <summary>
        /// The one step currently chosen, or null; SmallStepItemTapped keeps at most one item
        /// marked selected by unmarking the previous one.
        /// </summary>
        private SelectableItem SelectedSmallStep { get; set; }

        /// <summary>
        /// Bound to the Next button; SmallStepItemTapped sets it true only while SelectedSmallStep
        /// is non-null.
        /// </summary>
        public bool IsNextButtonEnabled
        {
            get { return isNextButtonEnabled; }
            set { SetProperty(ref isNextButtonEnabled, value); }
        }

        // Commands
        public ICommand SmallStepItemCommand => new Command<SelectableItem>(SmallStepItemTapped);
        /// <summary>
        /// Runs the save-and-navigate task through FireSafeAsync, which also receives this view
        /// model, the inherited navigationParameters and ErrorType.Generic.
        /// </summary>
        public ICommand NextCommand => new Command(async () =>
            await TaskUtilities.FireSafeAsync(NextButtonTapped(), this, navigationParameters, ErrorType.Generic));

        public ICommand AddOwnSmallStepCommand => new Command(async () =>
            await AddOwnSmallStepTappedAsync());

        public ICommand EditOwnSmallStepCommand => new Command(async () =>
           await EditOwnSmallStepTappedAsync());

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="dialogService"></param>
        /// <param name="apiService"></param>
        /// <param name="localDbService"></param>
        public SmallStepViewModel(INavigationService navigationService,
                                    IPageDialogService dialogService,
                                    IApiService apiService,
                                    ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;

            // Initialization constants
            Title = "Small Step";

            // Initialize properties
            IsNextButtonEnabled = false;
        }

        /// <summary>
        /// Called when Small Step page is navigated to. Sets up header text and populates Small Step category list
        /// & Small Step category items list.
        /// </summary>
        /// <param name="parameters"></param>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The header is rebuilt on every arrival, so a FocusOn changed on another page shows
            // after returning.
            SetHeader();

            // SmallStepCategoryList is null when we navigate to this page for the first time. We call GetSmallStepCategories
            // and GetSmallStepCategoryItems to grab data the first time we navigate to this page.
            if (SmallStepCategoryList == null || SmallStepCategoryItemsList == null)
            {
                // Categories must load before items, because GetSmallStepCategoryItems walks
                // SmallStepCategorySet, which the first call fills; on later returns both lists
                // already exist, so the reload is skipped and the user's marks are kept.
                IsBusy = true;
                await TaskUtilities.FireSafeAsync(GetSmallStepCategories(), this, parameters, ErrorType.Generic);
                await TaskUtilities.FireSafeAsync(GetSmallStepCategoryItems(), this, parameters, ErrorType.Generic);
                IsBusy = false;
            }

            // A step typed on the add page comes back as text. It joins the custom (last)
            // collection already marked selected, and passing it through SmallStepItemTapped
            // unmarks any earlier choice and enables Next.
            if (parameters["addedCustomItem"] != null)
            {
                SelectableItem<string> newItem = new SelectableItem<string>(parameters["addedCustomItem"].ToString(), true);
                SmallStepCategoryItemsList.Last().Add(newItem);
                SmallStepItemTapped(newItem);
            }

            // When returning from the edit page, the custom collection is replaced by
            // MoodFlowData.CustomSmallStepsList, which that page may have changed.
            if (parameters["navigatedFrom"]?.ToString() == "EditCustomMoodPage")
            {
                SmallStepCategoryItemsList.Remove(SmallStepCategoryItemsList.Last());
                SmallStepCategoryItemsList.Add(new SelectableObservableCollection<string>(MoodFlowData.CustomSmallStepsList));

                // Every collection is then rebuilt from its items' Data strings and the outer
                // collection is reassigned, so the view receives a fresh set of collections.
                List<SelectableObservableCollection<string>> list = SmallStepCategoryItemsList.ToList().ConvertAll(x => new SelectableObservableCollection<string>(x.Select(i => i.Data)));
                SmallStepCategoryItemsList = new ObservableCollection<SelectableObservableCollection<string>>(list);

                // The saved choice is restored by text, and the first collection holding a
                // matching Data wins; for example, a title found both in a category and in the
                // custom list is selected in the category.
                if (!string.IsNullOrEmpty(MoodFlowData.SelectedSmallStep))
                {
                    foreach (SelectableObservableCollection<string> collection in SmallStepCategoryItemsList)
                    {
                        SelectableItem<string> item = collection.Where(x => x.Data == MoodFlowData.SelectedSmallStep).FirstOrDefault();
                        if (item != null)
                        {
                            item.IsSelected = true;
                            SmallStepItemTapped(item);
                            break;
                        }
                    }
                }
                else
                {
                    // With no saved choice, a null item clears SelectedSmallStep and disables
                    // Next.
                    SmallStepItemTapped();
                }
            }
        }

        /// <summary>
        /// Called when a Small Step has been tapped. This function sets the IsNextButtonEnabled parameter,
        /// and marks the SelectedSmallStep parameter.
        /// </summary>
        /// <param name="item"></param>
        private void SmallStepItemTapped(SelectableItem item = null)
        {
            // User selected an item from this page
            if (item?.IsSelected == true)
            {
                // Only an item that arrives marked selected becomes the choice, and the previous
                // one is unmarked first; for example, choosing A and then B leaves A.IsSelected
                // false and SelectedSmallStep set to B.
                if (SelectedSmallStep != null)
                {
                    SelectedSmallStep.IsSelected = false;
                }
                SelectedSmallStep = item;
            }
            else
            {
                // A null item, or one that arrives unmarked, clears the choice, and Next is
                // disabled below.
                SelectedSmallStep = null;
            }
            IsNextButtonEnabled = (SelectedSmallStep != null);
        }

        /// <summary>
        /// Called when the Next Button has been tapped. Saves the mood flow responses and the selected Small Step, then
        /// navigates to the next page (This tool will help you commit to a Small Steps).
        /// </summary>
        private async Task NextButtonTapped()
        {
            // The choice is stored in MoodFlowData before saving, so the next page and later
            // returns see it; this relies on Next being enabled only while a step is selected.
            MoodFlowData.SelectedSmallStep = SelectedSmallStep.Data.ToString();

            // The save finishes before navigation starts; if any save call throws, navigation does
            // not happen.
            await SaveMoodFlow();

            NavigationParameters parameters = new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData }
            };

            await _navigationService.NavigateAsync("SmallStepCommitPage", parameters);
        }

        /// <summary>
        /// Called when an add custom mood button has been tapped. Leads to Add Own Small Step page where a user can write their own Small Step.
        /// </summary>
        private async Task AddOwnSmallStepTappedAsync()
        {
            // GetMoodFlowNavParams also copies the custom list and the current choice into
            // MoodFlowData, so they survive the trip to the add page and back.
            NavigationParameters parameters = GetMoodFlowNavParams();

            await _navigationService.NavigateAsync("BothersAddPage", parameters);
        }

        /// <summary>
        /// Called when an edit custom mood button has been tapped. Leads to the Edit Custom Mood page where a user can edit their own Small Steps.
        /// </summary>
        private async Task EditOwnSmallStepTappedAsync()
        {
            NavigationParameters parameters = GetMoodFlowNavParams();

            await _navigationService.NavigateAsync("EditCustomMoodPage", parameters);
        }

        /// <summary>
        /// Sets up the header text for this page.
        /// </summary>
        private void SetHeader()
        {
            FormattedString headerText = new FormattedString();

            // The focus line and a blank line (two newlines) appear only when an earlier page
            // chose a focus; for example, FocusOn "Sleep" gives "You chose : Sleep", a blank line,
            // then the prompt.
            if (!string.IsNullOrEmpty(MoodFlowData?.FocusOn))
            {
                // You chose: [focus on]
                headerText.Spans.Add(new Span
                {
                    Text = "You chose : " + MoodFlowData.FocusOn,
                    FontSize = 24,
                    FontAttributes = FontAttributes.Bold
                });
                headerText.Spans.Add(new Span
                {
                    Text = Environment.NewLine,
                    FontSize = 24
                });
                headerText.Spans.Add(new Span
                {
                    Text = Environment.NewLine,
                    FontSize = 24
                });
            }
            // The prompt is always shown, with its second sentence in bold.
            headerText.Spans.Add(new Span { Text = "It helps to try one thing at a time when you want to feel better. ", FontSize = 24 });
            headerText.Spans.Add(new Span { Text = "Pick one to try.", FontSize = 24, FontAttributes = FontAttributes.Bold });

            // A new FormattedString instance is assigned, so SetProperty sees a different value
            // and raises the change.
            SmallStepHeader = headerText;
        }

        /// <summary>
        /// Gets the Small Step categories (ie. emotions) and populates the Small Step Category List.
        /// </summary>
        private async Task GetSmallStepCategories()
        {
            // A positive MoodControlId limits the categories to that set's children; otherwise
            // every set named SmallStepCategory is used. Both queries run through Task.Run, off
            // the calling thread.
            if (MoodFlowData.MoodControlId > 0)
            {
                SmallStepCategorySet = await Task.Run(() => _localDbService.GetSetChildren(MoodFlowData.MoodControlId));
            }
            else
            {
                SmallStepCategorySet = await Task.Run(() => _localDbService.GetSetsByName("SmallStepCategory"));
            }

            // Duplicate IDs collapse to their first set in first-seen order; for example, sets
            // with IDs 5, 5, 7 give two titles.
            SmallStepCategoryList = new ObservableCollection<string>(SmallStepCategorySet.GroupBy(x => x.ID)
                                                                            .Select(group => group.First())
                                                                            .Select(x => x.Title));
        }

        /// <summary>
        /// Gets a list of Small Steps items grouped by the Small Steps categories (ie. each collection of Small Steps corresponds to an Small Steps category).
        /// </summary>
        private async Task GetSmallStepCategoryItems()
        {
            ObservableCollection<SelectableObservableCollection<string>> smallStepsList = new ObservableCollection<SelectableObservableCollection<string>>();

            // Custom steps for this case come from the API, filtered by type SmallStep and sent
            // with an empty maxRows value.
            List<CentaurCondition> customConditions = await JsonToObject<List<CentaurCondition>>.GetAsync(_apiService, "/centaur/ConditionByCaseId?caseId=" + CaseId + "&type=SmallStep&maxRows=");
            // One step list per distinct category, in the same order as SmallStepCategoryList.
            // Each list is sorted by SortOrder and de-duplicated by ID, keeping the first; these
            // child queries run on the calling thread.
            foreach (Sets category in SmallStepCategorySet.GroupBy(x => x.ID).Select(group => group.First()))
            {
                smallStepsList.Add(new SelectableObservableCollection<string>(
                                        _localDbService.GetSetChildren(category.ID)
                                            .OrderBy(x => x.SortOrder)
                                            .GroupBy(x => x.ID)
                                            .Select(group => group.First())
                                            .Select(x => x.Title)));
            }
            // The last category's list is dropped and the custom texts take its place; for
            // example, categories A, B, C yield [A steps, B steps, custom steps], so the count
            // still matches SmallStepCategoryList.
            smallStepsList.Remove(smallStepsList.Last()); // remove the last empty list
            List<string> customItems = customConditions.Select(i => i.Text).ToList();
            smallStepsList.Add(new SelectableObservableCollection<string>(customItems));

            SmallStepCategoryItemsList = new ObservableCollection<SelectableObservableCollection<string>>(smallStepsList);

            // A snapshot of the custom texts is kept in MoodFlowData; it is read back when the
            // edit page returns.
            MoodFlowData.CustomSmallStepsList = SmallStepCategoryItemsList.Last().Select(x => x.Data).ToList();
        }

        private NavigationParameters GetMoodFlowNavParams()
        {
            // The custom list and the current choice are written to MoodFlowData so the add or
            // edit page receives them and they can be restored on return; the choice becomes null
            // when nothing is selected.
            MoodFlowData.CustomSmallStepsList = SmallStepCategoryItemsList.Last().Select(x => x.Data).ToList();
            MoodFlowData.SelectedSmallStep = SelectedSmallStep?.Data.ToString();

            return new NavigationParameters
            {
                { App.MoodFlowParamKey, MoodFlowData },
                { "customType", "SmallStep" },
                { "navigatedFrom", "SmallStepsPage" }
            };
        }

        /// <summary>
        /// Saves the mood flow answers and the selected Small Step goal onto the API
        /// </summary>
        private async Task SaveMoodFlow()
        {
            // Each earlier answer is saved only when present, in the order bothers, focus,
            // control. With no stored ID the request is POSTed and the returned ID is kept;
            // otherwise the stored ID is set on the request and PUT, so tapping Next again updates
            // rather than adds.
            if (MoodFlowData.SelectedBothers != null)
            {
                CentaurQuestionResponse bothersRequest = new CentaurQuestionResponse
                {
                    CaseId = CaseId,
                    ParentId = MoodFlowData.Id,
                    Question = "What's bothering you?",
                    Answers = MoodFlowData.SelectedBothers,
                    Status = Hl7.Fhir.Model.QuestionnaireResponse.QuestionnaireResponseStatus.Completed
                };

                if (string.IsNullOrEmpty(MoodFlowData.BothersId))
                {
                    CentaurQuestionResponse bothersResponse = await JsonToObject<CentaurQuestionResponse>.PostAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(bothersRequest));
                    MoodFlowData.BothersId = bothersResponse.Id;
                }
                else
                {
                    bothersRequest.Id = MoodFlowData.BothersId;
                    await JsonToObject<CentaurQuestionResponse>.PutAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(bothersRequest));
                }
            }

            // The focus answer follows the same POST-or-PUT rule, keyed on FocusId.
            if (!string.IsNullOrEmpty(MoodFlowData.FocusOn))
            {
                CentaurQuestionResponse focusOnRequest = new CentaurQuestionResponse
                {
                    CaseId = CaseId,
                    ParentId = MoodFlowData.Id,
                    Question = "It helps to focus on one thing at a time. Pick one thing you want to focus on now.",
                    Answers = new List<string>() { MoodFlowData.FocusOn },
                    Status = Hl7.Fhir.Model.QuestionnaireResponse.QuestionnaireResponseStatus.Completed
                };

                if (string.IsNullOrEmpty(MoodFlowData.FocusId))
                {
                    CentaurQuestionResponse focusOnResponse = await JsonToObject<CentaurQuestionResponse>.PostAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(focusOnRequest));
                    MoodFlowData.FocusId = focusOnResponse.Id;
                }
                else
                {
                    focusOnRequest.Id = MoodFlowData.FocusId;
                    await JsonToObject<CentaurQuestionResponse>.PutAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(focusOnRequest));
                }
            }

            // The control answer follows the same rule, keyed on ControlId.
            if (!string.IsNullOrEmpty(MoodFlowData.Control))
            {
                CentaurQuestionResponse controlRequest = new CentaurQuestionResponse
                {
                    CaseId = CaseId,
                    ParentId = MoodFlowData.Id,
                    Question = "Take a minute to think about what you do and don't control about what bothers you. How much control do you have over this?",
                    Answers = new List<string>() { MoodFlowData.Control },
                    Status = Hl7.Fhir.Model.QuestionnaireResponse.QuestionnaireResponseStatus.Completed
                };

                if (string.IsNullOrEmpty(MoodFlowData.ControlId))
                {
                    CentaurQuestionResponse controlResponse = await JsonToObject<CentaurQuestionResponse>.PostAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(controlRequest));
                    MoodFlowData.ControlId = controlResponse.Id;
                }
                else
                {
                    controlRequest.Id = MoodFlowData.ControlId;
                    await JsonToObject<CentaurQuestionResponse>.PutAsync(_apiService, "centaur/QuestionResponse", JsonConvert.SerializeObject(controlRequest));
                }
            }

            // The goal is saved every time. Its Title is the step text, its Description is that
            // step's body from the local database, it starts now and its status is planned.
            CentaurGoal goalRequest = new CentaurGoal
            {
                CaseId = CaseId,
                IdentifierId = MoodFlowData.Id,
                Title = SelectedSmallStep.Data.ToString(), // Title is used to lookup the body. It is the unique identifier.
                Description = GetSmallStepBody(SelectedSmallStep.Data.ToString()),
                StartDate = System.DateTime.Now,
                Status = Hl7.Fhir.Model.Goal.GoalLifecycleStatus.Planned,
                Note = "Do this today"
            };

            // With no goal ID held the goal is POSTed, otherwise it is PUT with that ID; either
            // way the returned goal replaces MoodFlowData.Goal, so its ID is reused on the next
            // save.
            if (string.IsNullOrEmpty(MoodFlowData?.Goal?.Id))
            {
                MoodFlowData.Goal = await JsonToObject<CentaurGoal>.PostAsync(_apiService, "centaur/Goal", JsonConvert.SerializeObject(goalRequest));
            }
            else
            {
                goalRequest.Id = MoodFlowData.Goal.Id;
                MoodFlowData.Goal = await JsonToObject<CentaurGoal>.PutAsync(_apiService, "centaur/Goal", JsonConvert.SerializeObject(goalRequest));
            }
        }

        private string GetSmallStepBody(string smallStep)
        {
            // The body is looked up by set name SmallStep and the step title, the same text stored
            // as the goal Title.
            return _localDbService.GetSetBody("SmallStep", smallStep);
        }
    }
}
