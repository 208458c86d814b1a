/*
 * Describes one card in a list: a CellType tag, the category numbers it belongs to, an untyped
 * Context object and an optional command.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using InspireShared.CentaurModels;

namespace InspirePhone.Models
{
    public class MhapCard
    {
        public List<int> Categories { get; set; }

        public CellType Type { get; set; }

        public object Context { get; set; }
        /// <summary>
        /// Neither constructor sets CardCommand, so it is null until assigned.
        /// </summary>
        public Command CardCommand { get; set; }

        public MhapCard(CellType cellType, List<int> categories, object obj)
        {
            this.Type = cellType;
            this.Categories = categories;
            this.Context = obj;
        }

        /// <summary>
        /// Leaves Type at None (0) and Categories and Context null.
        /// </summary>
        public MhapCard()
        {
            
        }

        public enum CellType
        {
            None = 0,
            MhapLifestyle = 1,
            MhapItem = 2
        }
    }
}
