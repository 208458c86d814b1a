/*
 * Backs the challenge-tip card, a daily task whose body text may carry one HTML anchor.
 * PopulateCellModel copies the ChallengeTip fields and splits the body around the anchor, so the
 * view can show plain text with a tappable link. It also wires two commands. LinkCommand marks the
 * task completed through the base class and starts the cell's transition, and LinkUrl opens the
 * anchor's address.
 */
using InspirePhone.Behaviors;
using InspirePhone.Interfaces;
using InspireShared.Models;
using Prism.Navigation;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspirePhone.ViewCellModels
{
    internal class ChallengeTipCellModel : DailyTaskCellModel, ICellModelFactory
    {
        public ChallengeTipCellModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, localDbService, apiService) { }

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

        public string CentaurObservationId { get; set; }
        public string CentaurGoalId { get; set; }
        public string CentaurNote { get; set; }
        public string CentaurOutcome { get; set; }

        /// <summary>
        /// Read-only and derived from IsCompleted, so a completed task has its button disabled.
        /// </summary>
        public bool IsButtonEnabled => !IsCompleted;

        public void PopulateCellModel(object datasource)
        {
            // Any exception is caught and dropped, such as a failed cast of datasource or a null
            // Body reaching Regex.Match, and the properties assigned up to that point are kept.
            try
            {
                ChallengeTip item = (ChallengeTip)datasource;

                IconText = item.IconText;
                IconColor = item.IconColor;
                Title = item.Title;
                Body = item.Body;
                LinkText = item.LinkText;
                LinkAction = item.LinkAction;

                LinkVisible = !String.IsNullOrWhiteSpace(LinkText);
                LinkCommand = new Command(async () =>
                {
                    await GotItTapped();
                });

                // Group 1 captures the href value and group 2 the anchor text; only the first
                // anchor in Body is used.
                Match match = Regex.Match(Body, "<a\\b[^>]*?\\bhref=\"([^\"]*?)\"[^>]*?>(.*?)<\\/a>", RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    IsBodyVisible = false;
                    IsTextLinkVisible = true;

                    Group urlgrp = match.Groups[1];
                    Group txtgrp = match.Groups[2];

                    // Example: Body 'Read <a href="u">this</a> now' gives BodyTextLinkStart 'Read
                    // ', BodyTextLinkEnd ' now', BodyUrlLink 'u' and BodyLink 'this'. The end text
                    // is cut after the first "a>" found in Body.
                    int beforeLinkIndex = Body.IndexOf("<a", StringComparison.OrdinalIgnoreCase);
                    int afterLinkIndex = Body.IndexOf("a>", StringComparison.OrdinalIgnoreCase);

                    BodyTextLinkStart = Body.Substring(0, beforeLinkIndex);
                    BodyTextLinkEnd = Body.Substring(afterLinkIndex + 2);

                    BodyUrlLink = urlgrp.ToString();
                    BodyLink = txtgrp.ToString();

                    // LinkUrl is assigned only on iOS and Android; on any other platform it stays
                    // unset.
                    if (Device.RuntimePlatform == "iOS")
                    {
                        LinkUrl = new Command(() => {
                            Device.OpenUri(new System.Uri(BodyUrlLink));
                        });
                    }

                    else if (Device.RuntimePlatform == "Android")
                    {
                        // On Android the URI is opened inside Task.Run, off the calling thread.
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
            catch (Exception) { }
        }
        /// <summary>
        /// The completion request is awaited first, so if it throws, the transition never begins.
        /// </summary>
        private async Task GotItTapped()
        {
            await MarkTaskCompleted();
            TransitionState = TransitionViewBehavior.TransitionState.Begin;
        }
    }
}
