/*
 * Code-behind for a page that jumps its card list back to the first card whenever the filter's
 * selected index changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Navigation;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace InspirePhone.Views
{
    public partial class MhapPage : ContentPage
    {
        public MhapPage()
        {          
            InitializeComponent();
            // On iOS the filter reports a selection change only once the user finishes choosing,
            // so the list does not jump while the picker wheel is still scrolling.
            MhapFilter.On<iOS>().SetUpdateMode(UpdateMode.WhenFinished);
        }

        void Filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScrollToFirstCard();
        }

        void ScrollToFirstCard()
        {
            // Any items source other than an observable collection of cards leaves the scroll
            // position unchanged.
            if (MhapListView.ItemsSource is ObservableCollection<Models.MhapCard> source)
            {
                var firstCard = source.FirstOrDefault();
                // Scrolls without animation, so the list jumps straight to the top.
                MhapListView.ScrollTo(firstCard, ScrollToPosition.Start, false);
            }
        }
    }
}
