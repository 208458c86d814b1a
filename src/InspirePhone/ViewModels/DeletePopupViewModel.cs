/*
 * Holds the confirmation text for the delete popup, which defaults to "Delete this item?", and
 * keeps the injected navigation service in the public field _nav.
 */
using Prism.Navigation;
using InspirePhone.Interfaces;
using Prism.Services;
using Xamarin.Forms;
using InspirePhone.Helpers;
using Rg.Plugins.Popup.Services;

namespace InspirePhone.ViewModels
{
    public class DeletePopupViewModel : BaseViewModel, INavigationAware
    {
        public INavigationService _nav;
        string deleteLabel;
        public string DeleteLabel
        {
            get => deleteLabel;
            // SetProperty raises change notification, so assigning a new label updates the popup's
            // bound text.
            set => SetProperty(ref deleteLabel, value);
        }
        public DeletePopupViewModel(INavigationService navigationService, IApiService apiService) : base(navigationService, apiService)
        {
            _nav = navigationService;
            DeleteLabel = "Delete this item?";
        }
    }
}
