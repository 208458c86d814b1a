/*
 * Chooses the list cell template for each card: a MhapCard gets the lifestyle card or the item
 * card by its CellType.
 */
using InspirePhone.Models;
using InspirePhone.ViewCells;
using System;
using Xamarin.Forms;

namespace InspirePhone.TemplateSelectors
{
	public class MhapListSelector : DataTemplateSelector
	{
		readonly DataTemplate mhapLifestyle;
		readonly DataTemplate mhapItems;

		public MhapListSelector()
		{
            // Templates are built once here, and the same instances are returned on every call.
            mhapLifestyle = new DataTemplate(typeof(MhapLifestyleCard));
            mhapItems = new DataTemplate(typeof(MhapItemsCard));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items that are not a MhapCard get no template; a CellType with no case throws
            // NotImplementedException.
            if (!(item is MhapCard items)) return null;
            switch (items.Type)
            {
                case MhapCard.CellType.MhapLifestyle:
                    return mhapLifestyle;
                case MhapCard.CellType.MhapItem:
                    return mhapItems;
                default:
                    throw new NotImplementedException();
            }
        }
	}
}
