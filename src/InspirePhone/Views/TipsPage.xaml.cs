/*
 * Scrolls the tips list back to its first card whenever the filter picker's selection changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using InspireShared.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace InspirePhone.Views
{
    public partial class TipsPage : ContentPage
    {
        public TipsPage()
        {
            InitializeComponent();
            // On iOS the selection commits only when the picker is dismissed, so the list scrolls
            // once per choice rather than while the wheel spins.
            Filter.On<iOS>()
                .SetUpdateMode(UpdateMode.WhenFinished);
        }

        void Filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScrollToFirstCard();
        }

        void ScrollToFirstCard()
        {
            // Skips scrolling when ItemsSource is null or not an ObservableCollection of cards.
            if (TipsListView.ItemsSource is ObservableCollection<HomeCard> homeCards)
            {
                TipsListView.ScrollTo(homeCards.FirstOrDefault(), ScrollToPosition.Start, false);
            }
        }
    }
}
