/*
 * A Xamarin.Forms popup view whose cancel button closes the side drawer by clearing SideDrawerOpen
 * on its binding context.
 */
using InspirePhone.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddPopUp : ContentView
    {
        public AddPopUp()
        {
            InitializeComponent();
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // A null binding context passes this cast and is skipped below, while a non-null
            // context that is not ITabBarAware throws InvalidCastException.
            var tabBarAware = (ITabBarAware)BindingContext;
            if (tabBarAware != null)
            {
                tabBarAware.SideDrawerOpen = false;
            }
        }
    }
}
