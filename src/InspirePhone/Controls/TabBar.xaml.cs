/*
 * A bottom tab bar view that uses its ITabBarAware binding context to mark the selected tab's
 * frame black and to open the side drawer on tap.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using InspirePhone.Interfaces;

namespace InspirePhone.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabBar : ContentView
    {
        /// <summary>
        /// Values are explicit; None (0) matches no case in the highlight switch, so no frame is
        /// colored.
        /// </summary>
        public enum Tab
        {
            None = 0,
            Today = 1,
            Plan = 2,
            Mood = 3,
            More = 4
        }

        public TabBar()
        {
            InitializeComponent();
        }


        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // A direct cast: a non-null context of another type throws InvalidCastException, while
            // a null context skips the body.
            ITabBarAware aware = (ITabBarAware)BindingContext;

            if (aware != null)
            {
                aware.SideDrawerOpen = true;
            }
        }

        private void Grid_BindingContextChanged(object sender, EventArgs e)
        {
            ITabBarAware aware = (ITabBarAware)BindingContext;

            if (aware != null)
            {
                // Uses the tab selected when the context changes; for example, Plan turns
                // PlanFrame black.
                switch (aware.SelectedTab)
                {
                    case Tab.Today:
                        TodayFrame.BackgroundColor = Color.Black;
                        return;
                    case Tab.Plan:
                        PlanFrame.BackgroundColor = Color.Black;
                        return;
                    case Tab.Mood:
                        MoodFrame.BackgroundColor = Color.Black;
                        return;
                    case Tab.More:
                        MoreFrame.BackgroundColor = Color.Black;
                        return;
                }
            }
        }
    }
}
