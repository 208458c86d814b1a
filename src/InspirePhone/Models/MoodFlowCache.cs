/*
 * Collects the state of one pass through a mood flow: bothers offered and picked, custom small
 * steps, focus and control text, related ids, the chosen goal, card indexes and completion flags.
 */
using InspirePhone.Views;
using InspireShared.CentaurModels;
using System.Collections.Generic;

using Xamarin.Forms;

using static InspireShared.Utils;

namespace InspirePhone.Models
{
    public class MoodFlowCache
    {
        public const string Bothers = "Bothers";
        /// <summary>
        /// The three lists start empty, not null, so callers can add to them straight away; every
        /// other member keeps its default.
        /// </summary>
        public MoodFlowCache()
        {
            this.AllBothersList = new List<string>();
            this.SelectedBothers = new List<string>();
            this.CustomSmallStepsList = new List<string>();
        }
        public string Id{ get; set; }

        public bool CanExitMoodFlow { get; set; }

        public List<string> SelectedBothers { get; set; }

        public List<string> AllBothersList { get; set; }

        public List<string> CustomSmallStepsList { get; set; }
        public string FocusOn { get; set; }
        public string Control { get; set; }

        public string SelectedSmallStep { get; set; }

        public string BothersId { get; set; }
        public string FocusId { get; set; }
        public string ControlId { get; set; }
        public string GoalId { get; set; }
        /// <summary>
        /// MoodControlId is an int, while the other ids here are strings.
        /// </summary>
        public int MoodControlId { get; set; }

        public CentaurGoal Goal { get; set; }

        public string MoodEntryPage { get; set; }

        public int GoalAchievedCardIndex { get; set; }
        public int SmallStepCardIndex { get; set; }
        public bool IsMoodFlowCompletedToday { get; set; }

    }
}
