/*
 * Holds the state of one pass through the mood flow: the bothers offered and picked, focus,
 * control, chosen small step, goal and card positions. It is a set of settable properties with no
 * logic of its own.
 */
using System.Collections.Generic;
using InspireShared.CentaurModels;

namespace InspireShared.Models
{
    public class MoodFlow
    {
        public const string Bothers = "Bothers";

        /// <summary>
        /// The three lists start empty rather than null, so callers can add to them or loop over
        /// them straight after construction. The two bother lists are distinct instances, so adding
        /// to one does not change the other.
        /// </summary>
        public MoodFlow()
        {
            AllBothersList = new List<string>();
            SelectedBothers = new List<string>();
            CustomSmallStepsList = new List<string>();
        }

        public string Id { get; set; }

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
        /// Unlike the string ControlId, this is an int and is 0 when never set.
        /// </summary>
        public int MoodControlId { get; set; }

        public CentaurGoal Goal { get; set; }

        public string MoodEntryPage { get; set; }

        public int GoalAchievedCardIndex { get; set; }

        public int SmallStepCardIndex { get; set; }

        public bool IsMoodFlowCompletedToday { get; set; }
    }
}
