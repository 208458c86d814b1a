/*
 * Keeps an onboarding carousel and its view model in step: each selected position copies that tour
 * page's dots image and button text into the view model, and the button moves the carousel or, at
 * page number 7, ends the tour through TourDone.
 */
using System;
using CarouselView.FormsPlugin.Abstractions;
using InspirePhone.Models;
using InspirePhone.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    public partial class OnboardingPage : ContentPage
    {
        public OnboardingPage()
        {
            InitializeComponent();

			// for the swipe view doing things automatically after swipes
	        myCarousel.PositionSelected += MyCarousel_PositionSelected;
        }

		private void MyCarousel_PositionSelected(object sender, PositionSelectedEventArgs e)
		{
			var binding = this.BindingContext as OnboardingViewModel;
			// e.NewValue indexes TourPages directly, so the list order must match the carousel
			// positions.
			var tourPage = binding.TourPages[e.NewValue];
			binding.OnboardingDotsImageSource = tourPage.OnboardingDotsImageSource;
			binding.ButtonText = tourPage.ButtonText;
		}

	    private void Next_Clicked(object sender, EventArgs e)
	    {
		    var binding = this.BindingContext as OnboardingViewModel;
		    var pos = binding.TourPages[myCarousel.Position].PageNumber;

		    if (pos == 7)
		    {
			    // Detached before finishing so later position changes stop updating the view
			    // model.
			    myCarousel.PositionSelected -= MyCarousel_PositionSelected;
			    if (binding != null && binding.TourDone.CanExecute(null))
			    {
				    binding?.TourDone.Execute(null);
			    }
		    }
		    else if(pos < 7)
		    {
			    // The page number itself becomes the new index; for example, PageNumber 3 selects
			    // position 3.
			    myCarousel.Position = pos;
		    }
	    }
    }

}
