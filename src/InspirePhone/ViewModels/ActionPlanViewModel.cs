/*
 * Minimal view model for the action plan page; it only sets the page title and relies on its base
 * class.
 */
using System;
using InspirePhone.Interfaces;
using Prism.Navigation;

namespace InspirePhone.ViewModels
{
    public class ActionPlanViewModel: BaseViewModel
    {
        public ActionPlanViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            Title = "Action Plan Page";
        }
    }
}
