/*
 * Chooses the list cell template for each HomeCard by its CellType: bar chart, slider or
 * small-step tip card.
 */
using InspirePhone.Models;
using InspireShared.Models;
using InspirePhone.ViewCells;
using System;
using Xamarin.Forms;

namespace InspirePhone.TemplateSelectors
{
	public class MoodListSelector : DataTemplateSelector
	{
		readonly DataTemplate sliderInfo;
		readonly DataTemplate smallStepTip;
		readonly DataTemplate barChartInfo;

        public MoodListSelector()
		{
			// All three templates are built once here, and the same instances are returned on
			// every call.
			sliderInfo      = new DataTemplate(typeof(SliderCard));
			smallStepTip    = new DataTemplate(typeof(ChallengeTipCard));
			barChartInfo    = new DataTemplate(typeof(BarChartCard));
		}

		protected override DataTemplate OnSelectTemplate (object item, BindableObject container)
		{
			// Items that are not a HomeCard get no template; a CellType with no case throws
			// NotImplementedException.
			if (!(item is HomeCard items)) return null;
			switch (items.Type)
			{
				case HomeCard.CellType.BarChart:
					return barChartInfo;
				case HomeCard.CellType.Slider:
					return sliderInfo;
				case HomeCard.CellType.SmallStep:
					return smallStepTip;
				default:
					throw new NotImplementedException();
			}
		}
	}
}
