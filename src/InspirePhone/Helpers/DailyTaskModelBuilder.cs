/*
 * Turns daily task cards from the local database into the data and cell models that the home
 * screen shows. For each card, the card type picks a cell model (CellModelFactory), a cell type
 * (GetHomeCellType) and a data builder (GetCellModelData), and Schedule and PendingResult share
 * the action card path. That path loads the matching MhapItems row, fills the title and body
 * templates, and builds exactly three link slots whose buttons depend on the item type. Theme
 * colors are read once in the constructor and reused for icons and completed cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InspireData.Home;
using InspirePhone.Interfaces;
using InspirePhone.ViewCellModels;
using InspireShared.Models;
using static InspireShared.Models.HomeCard;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.Helpers
{
    class DailyTaskModelBuilder
    {
        protected readonly INavigationService _navigationService;
        protected readonly IApiService _apiService;
        private readonly ILocalDbService _localDbService;
        /// <summary>
        /// Hex strings of the theme colors, computed once so every card reuses them.
        /// </summary>
        private readonly string heartColor, conquerColor, moodColor, tipColor;

        public DailyTaskModelBuilder(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService)
        {
            _navigationService = navigationService;
            _localDbService = localDbService;
            _apiService = apiService;

            // The app resources must define these four keys as colors when the builder is created,
            // or the lookup and cast fail here.
            heartColor = CardHelper.ColorToHex((Color)Application.Current.Resources["HeartColor"]);
            conquerColor = CardHelper.ColorToHex((Color)Application.Current.Resources["ConquerColor"]);
            moodColor = CardHelper.ColorToHex((Color)Application.Current.Resources["MoodColor"]);
            tipColor = CardHelper.ColorToHex((Color)Application.Current.Resources["TipColor"]);
        }

        /// <summary>
        /// Schedule and PendingResult cards both get an ActionTodayCellModel; any other type
        /// throws, unlike GetHomeCellType, which returns CellType.None.
        /// </summary>
        public ICellModelFactory CellModelFactory(DailyTaskCardType type)
        {
            switch (type)
            {
                case DailyTaskCardType.Schedule:
                    return new ActionTodayCellModel(_navigationService, _localDbService, _apiService);
                case DailyTaskCardType.PendingResult:
                    return new ActionTodayCellModel(_navigationService, _localDbService, _apiService);
                case DailyTaskCardType.MoodSlider:
                    return new SliderCellModel(_navigationService, _localDbService, _apiService);
                case DailyTaskCardType.ChallengeTip:
                    return new ChallengeTipCellModel(_navigationService, _localDbService, _apiService);
                case DailyTaskCardType.SmallStepReminder:
                    return new SmallStepReminderCellModel(_navigationService, _localDbService, _apiService);
                default:
                    throw new NotImplementedException();
            }
        }

        public CellType GetHomeCellType(DailyTaskCardType type)
        {
            switch (type)
            {
                case DailyTaskCardType.Schedule:
                case DailyTaskCardType.PendingResult:
                    return CellType.ActionToday;
                case DailyTaskCardType.MoodSlider:
                    return CellType.Slider;
                case DailyTaskCardType.ChallengeTip:
                    return CellType.ChallengeTip;
                case DailyTaskCardType.SmallStepReminder:
                    return CellType.SmallStepReminder;
                default:
                    return CellType.None;
            }
        }

        /// <summary>
        /// Returns the card's display data as object, so the caller must know the concrete type
        /// from the card type; unknown types give null.
        /// </summary>
        public object GetCellModelData(DailyTaskCard card)
        {
            object cellData;
            switch (card.CardType)
            {
                case DailyTaskCardType.Schedule:
                case DailyTaskCardType.PendingResult:
                    cellData = GetActionCardData(card);
                    break;
                case DailyTaskCardType.MoodSlider:
                    cellData = GetSliderCardData(card);
                    break;
                case DailyTaskCardType.ChallengeTip:
                    cellData = GetTipCardData(card);
                    break;
                case DailyTaskCardType.SmallStepReminder:
                    cellData = GetSmallStepCardData(card);
                    break;
                default:
                    cellData = null;
                    break;
            }
            return cellData;
        }

        /// <summary>
        /// Only Schedule and PendingResult cards fill the three link slots indexed below, so other
        /// card types must not reach this method.
        /// </summary>
        public ActionToday GetActionCardData(DailyTaskCard card)
        {
            int mhapItemId = card.MhapItemsId;
            // A scheduled card tied to a set resolves its item through the set instead of its own
            // MhapItemsId; a PendingResult card keeps MhapItemsId even if SetsId is set.
            if (card.SetsId > 0 && card.CardType == DailyTaskCardType.Schedule)
            {
                mhapItemId = _localDbService.GetMhapItemBySetId(card.SetsId);
            }

            MhapItems item = _localDbService.GetMhapItem(mhapItemId);

            (string iconText, string iconColor) = GetIconAttributes(item.IconType);
            // Each slot is a (text, action) pair, and unused slots are (null, null).
            var links = GetLinkAttributes(item, card);

            return new ActionToday
            {
                IconText = iconText,
                IconColor = iconColor,
                Title = GetTitle(item, card),
                Body = GetBody(item, card),
                ReadMoreText = item.ReadMoreText,
                ReadMoreAction = item.ReadMoreAction,
                Link1Text = links[0].Item1,
                Link1Action = links[0].Item2,
                Link2Text = links[1].Item1,
                Link2Action = links[1].Item2,
                Link3Text = links[2].Item1,
                Link3Action = links[2].Item2,
                CompletedColor = item.CompletedColor
            };
        }

        public MoodSlider GetSliderCardData(DailyTaskCard card)
        {
            // Left and right labels are the first and last entries of the SliderRangeText set;
            // with one entry both ends show it, and with none both stay default.
            MhapItems item = _localDbService.GetMhapItem(card.MhapItemsId);
            var labels = _localDbService.GetSets("SliderRangeText");

            // The slider question comes from the item's Body text, not its Title.
            return new MoodSlider
            {
                Title = item.Body,
                SliderLeftText = labels.FirstOrDefault(),
                SliderRightText = labels.LastOrDefault(),
                LinkText = item.Button1Text,
                CompletedColor = item.CompletedColor,
                MoodEntryPage = "HomePage"
            };
        }

        public ChallengeTip GetTipCardData(DailyTaskCard card)
        {
            // The set's Title holds the whole tip as JSON; its icon is then overridden so every
            // tip card uses the tip icon and color.
            var tip = JsonConvert.DeserializeObject<ChallengeTip>(_localDbService.GetSet(card.SetsId).Title);
            tip.IconText = "card_tip.svg";
            tip.IconColor = tipColor;
            return tip;
        }

        /// <summary>
        /// Builds fixed text with no lookup; only the first link has an action, and the second
        /// carries text alone.
        /// </summary>
        public SmallStepReminder GetSmallStepCardData(DailyTaskCard card)
        {
            return new SmallStepReminder()
            {
                Title = "You've committed to take a few small steps.", // hardcoded; there's no data to be retrieved
                Link1Text = "View Small Steps",
                Link1Action = "MoodPage",
                Link2Text = "Remind me later"
            };
        }

        /// <summary>
        /// context must be a DailyTaskCellModel, since its CompletedDate is read by cast before the
        /// type switch.
        /// </summary>
        public CompletedCellModel GetCompletedCardCellModel(object context)
        {
            // Get all the common data in the model and create the base cellModel
            CompletedCellModel completedCellModel = new CompletedCellModel()
            {
                Body = "Completed: ",
                IconText="mhap_check.svg",
                DateCompleted = ((DailyTaskCellModel) context).CompletedDate
            };

            // update cellModel with context-specific items
            switch (context)
            {
                // The cell's title is appended to the prefix, so a title "Blood Test" gives the
                // body "Completed: Blood Test".
                case ActionTodayCellModel actionTodayCell:
                    completedCellModel.Body += actionTodayCell.Title;
                    completedCellModel.IconColor = actionTodayCell.CompletedColor;
                    break;
                case SliderCellModel sliderCell:
                    completedCellModel.Body += sliderCell.Title;
                    completedCellModel.IconColor = sliderCell.CompletedColor;
                    break;
                case ChallengeTipCellModel challengeTipCell:
                    completedCellModel.Body += challengeTipCell.Title;
                    // Tip cells take the builder's tip color instead of a per-item completed
                    // color.
                    completedCellModel.IconColor = tipColor;
                    break;
                default:
                    // Any other cell model ends as "Completed: Congratulations!" and keeps no icon
                    // color.
                    completedCellModel.Body += "Congratulations!";
                    break;
            }

            return completedCellModel;
        }

        /// <summary>
        /// Unknown or null icon types return (null, null), leaving the card without icon text or
        /// color.
        /// </summary>
        private (string iconText, string iconColor) GetIconAttributes(string iconType)
        {
            switch (iconType)
            {
                case "Heart":
                    return ("card_heart.svg", heartColor);
                case "Cancer":
                    return ("card_cancer.svg", conquerColor);
                case "Tip":
                    return ("card_tip.svg", tipColor);
                default:
                    return (null, null);
            }
        }

        private string GetTitle(MhapItems item, DailyTaskCard card)
        {
            switch (card.CardType)
            {
                case DailyTaskCardType.Schedule:
                    return item.ScheduleTitle?.Replace("@Title", item.Title);
                case DailyTaskCardType.PendingResult:
                    return item.TestExamTitle?.Replace("@Title", item.Title);
                default:
                    return "";
            }
        }

        private string GetBody(MhapItems item, DailyTaskCard card)
        {
            switch (card.CardType)
            {
                case DailyTaskCardType.Schedule:
                    return item.ScheduleBody?.Replace("@Title", CardHelper.RemoveUpperCasing(item.Title));
                case DailyTaskCardType.PendingResult:
                    // Results bodies also replace "@TestDate" with the appointment's short date,
                    // or "n/a" when there is no appointment date; a null template skips both
                    // replacements.
                    return item.TestExamBody?.Replace("@Title", CardHelper.RemoveUpperCasing(item.Title)).Replace("@TestDate", card.AppointmentDateTime?.ToShortDateString() 
                        ?? "n/a");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Card types other than Schedule and PendingResult get an empty list.
        /// </summary>
        private List<(string title, string action)> GetLinkAttributes(MhapItems item, DailyTaskCard card)
        {
            var links = new List<(string title, string action)>();
            switch (card.CardType)
            {
                case DailyTaskCardType.Schedule:
                    GetScheduleLinkAttributes(links, item, card);
                    break;
                case DailyTaskCardType.PendingResult:
                    GetResultsLinkAttributes(links, item, card);
                    break;
            }

            return links;
        }

        /// <summary>
        /// Slot one is the item's action button, slot two stays empty and slot three is
        /// remind-me-later; which button fills slot one depends on ItemType.
        /// </summary>
        private void GetScheduleLinkAttributes(List<(string title, string action)> links, MhapItems item, DailyTaskCard card)
        {
            // This substring test runs first, so any item type containing "LabTest" takes this
            // branch before the exact matches below.
            if (item.ItemType.Contains("LabTest"))
            {
                // Only lab tests append "&card=" and the card name to the action.
                links.Add((item.Button3Text, $"{item.Button3Action}&card={card.CardName}"));
                links.Add((null, null));
                links.Add((ActionTodayCellModel.RemindMeLaterButton, null));
            }
            else if (item.ItemType == "CancerExam" || item.ItemType == "DateCompleted")
            {
                links.Add((item.Button2Text, item.Button2Action));
                links.Add((null, null));
                links.Add((ActionTodayCellModel.RemindMeLaterButton, null));
            }
            else if (item.ItemType == "Batch")
            {
                links.Add((item.Button1Text, item.Button1Action));
                links.Add((null, null));
                links.Add((ActionTodayCellModel.RemindMeLaterButton, null));
            }
            else // item is not of a known type
            {
                // All three slots stay empty, so the card offers no links.
                links.Add((null, null));
                links.Add((null, null));
                links.Add((null, null));
            }  
        }

        /// <summary>
        /// Results cards use the same slot layout, but slot two offers rescheduling only when the
        /// card has an appointment.
        /// </summary>
        private void GetResultsLinkAttributes(List<(string title, string action)> links, MhapItems item, DailyTaskCard card)
        {
            if (item.ItemType.Contains("LabTest"))
            {
                links.Add((item.Button2Text, item.Button2Action));
                if (card.AppointmentId > 0)
                {
                    // The reschedule link has fixed text and borrows the action of Button3 here,
                    // Button2 for exams and Button1 for batches.
                    links.Add(("Reschedule appointment", item.Button3Action));
                }
                else
                {
                    links.Add((null, null));
                }
                links.Add((ActionTodayCellModel.RemindMeLaterButton, null));
            }
            else if (item.ItemType == "CancerExam" || item.ItemType == "DateCompleted")
            {
                links.Add((item.Button1Text, item.Button1Action));
                if (card.AppointmentId > 0)
                {
                    links.Add(("Reschedule appointment", item.Button2Action));
                }
                else
                {
                    links.Add((null, null));
                }
                links.Add((ActionTodayCellModel.RemindMeLaterButton, null));
            }
            else if (item.ItemType == "Batch")
            {
                links.Add((item.Button2Text, item.Button2Action));
                if (card.AppointmentId > 0)
                {
                    links.Add(("Reschedule appointment", item.Button1Action));
                }
                else
                {
                    links.Add((null, null));
                }
                links.Add((ActionTodayCellModel.RemindMeLaterButton, null));
            }
            else // item is not of a known type
            {
                links.Add((null, null));
                links.Add((null, null));
                links.Add((null, null));
            }
        }
    }
}
