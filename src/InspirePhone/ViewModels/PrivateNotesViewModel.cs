/*
 * Lets the user keep one free-text private note, stored on the server as a user attribute for the
 * current case. Before the page appears, the existing attribute is fetched and its value copied
 * into NotesText. Saving POSTs a new attribute when none was found, or PUTs the updated one
 * otherwise, and then goes back. The Add button is enabled only while the text has non-blank
 * content.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using InspirePhone.Interfaces;
using InspireShared.Models;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

using InspirePhone.Helpers;

namespace InspirePhone.ViewModels
{
    public class PrivateNotesViewModel : BaseViewModel, INavBarAware
    {
        #region -- Private Fields --

        /// <summary>
        /// The note attribute from the last load or save; null means none exists yet, so the next
        /// save creates one.
        /// </summary>
        UserAttributeValues UserAttributeValue;
        private readonly IPageDialogService _dialogService;
        private readonly ILocalDbService _localDbService;

        #endregion

        #region -- Public Properties --

        public bool ShowBackButton => false;

        private string placeholder;
        public string Placeholder
        {
            get => placeholder;
            set => SetProperty(ref placeholder, value);
        }

        private bool isAddButtonEnabled;
        public bool IsAddButtonEnabled
        {
            get => isAddButtonEnabled;
            set => SetProperty(ref isAddButtonEnabled, value);
        }

        private string notesText;
        public string NotesText
        {
            get => notesText;
            set
            {
                if (SetProperty(ref notesText, value))
                {
                    notesText = value;
                    // SetProperty returns true only when the value changes, so this check runs
                    // only then. Text made only of spaces, such as "   ", trims to length 0 and
                    // keeps Add disabled.
                    IsAddButtonEnabled = notesText.Trim().Length > 0;
                }
            }
        }

        private string notes;

        public ICommand CancelCommand => new Xamarin.Forms.Command(async () => await _navigationService.GoBackAsync());
        public ICommand AddCommand => new Xamarin.Forms.Command(async () => await TaskUtilities.FireSafeAsync(AddButtonTapped(), this));

        #endregion

        #region -- Overrides --
        
        public PrivateNotesViewModel(INavigationService navigationService,
                                       IPageDialogService dialogService,
                                       IApiService apiService,
                                       ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;
            Title = "Add Private Notes";
            IsAddButtonEnabled = false;
        }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // The load is started from an async void override and not awaited by navigation, so
            // OnNavigatedTo can run before the note arrives.
            await TaskUtilities.FireSafeAsync(GetPrivateNotes(), this);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The placeholder is set whenever the text is still empty at this moment.
            if (string.IsNullOrEmpty(NotesText))
            {
                Placeholder = "Example: fast for 12 hours before appointment";
            }
        }

        #endregion

        public async Task AddButtonTapped()
        {
            if (UserAttributeValue == null)
            {
                // The new attribute sets no id of its own, and CaseId must parse as an int or
                // int.Parse throws.
                var attribute = new UserAttributeValues()
                {
                    CaseId = int.Parse(CaseId),
                    AttributeId = AppConstants.USER_ATTR_PRIVATE_NOTES,
                    Value = NotesText,
                    LastModifiedDate = DateTime.Now
                };
                UserAttributeValue = await JsonToObject<UserAttributeValues>.PostAsync(_apiService, "user/attribute", JsonConvert.SerializeObject(attribute));
            }
            else
            {
                // An existing attribute is updated in place with a fresh timestamp; the PUT's
                // response is not kept.
                UserAttributeValue.Value = NotesText;
                UserAttributeValue.LastModifiedDate = DateTime.Now;
                await JsonToObject<UserAttributeValues>.PutAsync(_apiService, "user/attribute", JsonConvert.SerializeObject(UserAttributeValue));
            }

            // Navigation back happens only after the save call returns, so an exception thrown by
            // the save skips it.
            await _navigationService.GoBackAsync();
        }

        private async Task GetPrivateNotes()
        {
            UserAttributeValue = await JsonToObject<UserAttributeValues>.GetAsync(_apiService, $"user/GetAttributeById?caseid={CaseId}&attributeid={AppConstants.USER_ATTR_PRIVATE_NOTES}");
            // With no stored note this sets NotesText to null.
            NotesText = UserAttributeValue?.Value;
        }
    }
}
