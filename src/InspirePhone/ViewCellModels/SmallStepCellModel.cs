/*
 * Backs the small-step card, a daily task tied to a goal record. PopulateCellModel copies the
 * SmallStep fields. When the body carries an HTML anchor, it splits the body into text before,
 * link text, URL and text after. The overload taking a CentaurGoal then applies the goal's status
 * and identifiers. The link command PUTs the goal back as completed and navigates to the card's
 * LinkAction with a mood-flow cache holding the returned goal.
 */
using InspirePhone.Behaviors;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.CentaurModels;
using InspireShared.Models;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspirePhone.ViewCellModels
{
    internal class SmallStepCellModel : DailyTaskCellModel, ICellModelFactory
    {
        public SmallStepCellModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, localDbService, apiService) { }

        public string IconText { get; set; }
        public string IconColor { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public bool IsTextLinkVisible { get; set; }
        public bool IsBodyVisible { get; set; }
        public string BodyTextLinkStart { get; set; }
        public string BodyTextLinkEnd { get; set; }
        public string BodyLink { get; set; }
        public string BodyUrlLink { get; set; }
        public string LinkText { get; set; }
        public string LinkAction { get; set; }
        public Command LinkCommand { get; set; }
        public Command LinkUrl { get; set; }
        public bool LinkVisible { get; set; }
        public bool IsButtonEnabled { get; set; }
        public string CentaurObservationId { get; set; }
        public string CentaurGoalId { get; set; }
        public string CentaurNote { get; set; }
        public string CentaurOutcome { get; set; }
        /// <summary>
        /// Position of the card, copied from the item and passed on to the mood flow.
        /// </summary>
        public int CardIndex { get; set; }

        public void PopulateCellModel(object datasource)
        {
            try
            {
                SmallStep item = (SmallStep)datasource;

                IconText = item.IconText;
                IconColor = item.IconColor;
                Title = item.Title;
                Body = item.Body;
                LinkText = item.LinkText;
                LinkAction = item.LinkAction;

                LinkCommand = new Command(async () =>
                {
                    await IDidItTapped();
                });

                CardIndex = item.CardIndex;

                // An empty or null Body skips anchor parsing entirely, leaving both visibility
                // flags and the link parts unset.
                if (!String.IsNullOrEmpty(Body))
                {
                    // Group 1 is the href value and group 2 the anchor text; only the first anchor
                    // counts.
                    Match match = Regex.Match(Body, "<a\\b[^>]*?\\bhref=\"([^\"]*?)\"[^>]*?>(.*?)<\\/a>", RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        IsBodyVisible = false;
                        IsTextLinkVisible = true;

                        Group urlgrp = match.Groups[1];
                        Group txtgrp = match.Groups[2];

                        // Example: Body 'Do <a href="u">this</a> today' yields start 'Do ', link
                        // 'this', URL 'u' and end ' today'. The end text is taken after the first
                        // "a>" in Body.
                        int beforeLinkIndex = Body.IndexOf("<a", StringComparison.OrdinalIgnoreCase);
                        int afterLinkIndex = Body.IndexOf("a>", StringComparison.OrdinalIgnoreCase);

                        BodyTextLinkStart = Body.Substring(0, beforeLinkIndex);
                        BodyTextLinkEnd = Body.Substring(afterLinkIndex + 2);

                        BodyUrlLink = urlgrp.ToString();
                        BodyLink = txtgrp.ToString();

                        // LinkUrl is set only on iOS and Android; on Android the URI is opened
                        // inside Task.Run.
                        if (Device.RuntimePlatform == "iOS")
                        {
                            LinkUrl = new Command(() => {
                                Device.OpenUri(new System.Uri(BodyUrlLink));
                            });
                        }

                        else if (Device.RuntimePlatform == "Android")
                        {
                            LinkUrl = new Command(async () => {
                                await Task.Run(() => {
                                    Device.OpenUri(new System.Uri(BodyUrlLink));
                                });
                            });
                        }

                    }
                    else
                    {
                        IsTextLinkVisible = false;
                        IsBodyVisible = true;
                    }
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// The inner call swallows its own exceptions, so the goal fields are still applied if
        /// parsing failed. A null goal throws here and is caught, leaving only the item fields set.
        /// </summary>
        public void PopulateCellModel(object datasource, CentaurGoal goal)
        {
            try
            {
                PopulateCellModel(datasource);

                // A goal counts as completed only when its lifecycle status is Completed, which
                // disables the button.
                IsCompleted = goal.Status == Hl7.Fhir.Model.Goal.GoalLifecycleStatus.Completed;
                // LinkVisible is set only by this overload, never by the single-argument one.
                LinkVisible = !String.IsNullOrEmpty(LinkText);
                IsButtonEnabled = !IsCompleted;

                CentaurObservationId = goal.IdentifierId;
                CentaurGoalId = goal.Id;
                CentaurNote = goal.Note;
                CentaurOutcome = goal.Outcome;
            }
            catch (Exception) { }
        }

        private async Task IDidItTapped()
        {
            // The goal is rebuilt from the stored identifiers with status Completed and SetsId 0,
            // keeping its note and outcome.
            CentaurGoal newGoal = new CentaurGoal
            {
                CaseId = App.CaseId.ToString(),
                IdentifierId = CentaurObservationId,
                SetsId = 0,
                Id = CentaurGoalId,
                Status = Hl7.Fhir.Model.Goal.GoalLifecycleStatus.Completed,
                Title = Title,
                Description = Body,
                Note = CentaurNote,
                Outcome = CentaurOutcome
            };

            // The goal returned by the server, not the one built here, goes into the cache.
            var goal = await JsonToObject<CentaurGoal>.PutAsync(_apiService, "centaur/Goal", JsonConvert.SerializeObject(newGoal));

            MoodFlowCache cache = new MoodFlowCache()
            {
                Goal = goal,
                SmallStepCardIndex = CardIndex,
                MoodEntryPage = "MoodPage"
            };

            NavigationParameters param = new NavigationParameters
            {
                { App.MoodFlowParamKey, cache }
            };

            // LinkAction from the card data names the page to navigate to.
            await _navigationService.NavigateAsync(LinkAction, param, false, animated: true);
        }
    }
}
