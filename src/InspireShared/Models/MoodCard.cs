using System;

namespace InspireShared.Models
{
    /// <summary>
    /// Model for MoodCard
    /// </summary>
    public class MoodCard
    {
        /// <summary>
        /// The type of card to show
        /// </summary>
        public CellType Type { get; set; }

        /// <summary>
        /// The card data
        /// </summary>
        public object Context { get; set; }

        /// <summary>
        /// Leaves Type at None, the enum's zero value, and leaves Context null.
        /// </summary>
        public MoodCard() { }

        public MoodCard(CellType cellType, object obj)
        {
            Type = cellType;
            Context = obj;
        }

        /// <summary>
        /// None must stay first, since it is the default for an unset Type.
        /// </summary>
        public enum CellType
        {
            None,
            BarChart,
            Slider
        }
    }
}
