using System;
using System.Collections.Generic;

namespace InspireShared.Models
{
    /// <summary>
    /// Model for home cards
    /// </summary>
    public class HomeCard
    {
        /// <summary>
        /// The type of card
        /// </summary>
        public CellType Type { get; set; }

        /// <summary>
        /// The card data
        /// </summary>
        public object Context { get; set; }

        /// <summary>
        /// Whether or not the card should be removed
        /// </summary>
        public bool ShouldRemove { get; set; }

        /// <summary>
        /// Categories associated with card
        /// </summary>
        public List<int> Categories { get; set; }

        /// <summary>
        /// Decides the order the cards are displayed on HomePage
        /// </summary>
        public int SortOrder { get; set; }

        public HomeCard() { }

        public HomeCard(CellType cellType, object obj, bool shouldRemove = false)
        {
            Type = cellType;
            Context = obj;
            ShouldRemove = shouldRemove;
        }

        public HomeCard(CellType cellType, object obj, List<int> categories, bool shouldRemove = false)
        {
            Type = cellType;
            Context = obj;
            Categories = categories;
            ShouldRemove = shouldRemove;
        }

        public enum CellType
        {
            None,
            ActionToday,
            BarChart,
            CalendarReminder,
            ChallengeTip,
            CompletedCard,
            LineChart,
            Progress,
            Slider,
            SmallStepReminder,
            SmallStep,
            AllDoneHome
        }
    }
}
