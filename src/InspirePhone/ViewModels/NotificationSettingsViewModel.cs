/*
 * Loads and saves three notification preferences, promotional emails, appointments and healthy
 * living, each bound to a switch. On navigation GetNotificationStatus fetches the email flag and
 * two user attributes from the API, caches them in private fields and sets the switches from them.
 * The switch commands compare each switch with its cached value and write only when the two
 * differ. The email switch is sent to the promo-email endpoint with a PUT. The other two switches
 * create or update a user attribute, and the saved copy is cached so the next tap compares against
 * it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using static InspirePhone.Controls.TabBar;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using InspireShared.Models;
using InspireShared.SimsModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class NotificationSettingsViewModel : TabbedBaseViewModel, INavBarAware
    {
        #region -- Private Fields --

        /// <summary>
        /// Nullable so the email command can skip the call when no value is set.
        /// </summary>
        private bool? isEmailsSwitchToggled;
        private bool isAppointmentsSwitchToggled;
        private bool isHealthyLivingSwitchToggled;
        private bool? _userAttributeEmails;
        /// <summary>
        /// Last loaded or saved attribute for each switch; null means none exists on the server
        /// yet, so the next save is a POST.
        /// </summary>
        private UserAttributeValues _userAttributeAppointments;
        private UserAttributeValues _userAttributeHealthyLiving;

        #endregion

        #region -- Public Properties --

        public bool ShowBackButton => true;

        public bool? IsEmailsSwitchToggled
        {
            get => isEmailsSwitchToggled;
            set
            {
                SetProperty(ref isEmailsSwitchToggled, value);
            }
        }

        public bool IsAppointmentsSwitchToggled
        {
            get => isAppointmentsSwitchToggled;
            set
            {
                SetProperty(ref isAppointmentsSwitchToggled, value);
            }
        }

        public bool IsHealthyLivingSwitchToggled
        {
            get => isHealthyLivingSwitchToggled;
            set
            {
                SetProperty(ref isHealthyLivingSwitchToggled, value);
            }
        }

        public ICommand EmailsCommand => new Command(async () => await SwitchTappedEmailPromo(IsEmailsSwitchToggled));
        /// <summary>
        /// The cached attribute is passed along so SwitchTapped can skip the write when nothing
        /// changed.
        /// </summary>
        public ICommand AppointmentsCommand => new Command(async () => await SwitchTapped(AppConstants.USER_ATTR_APPOINTMENTS, IsAppointmentsSwitchToggled, _userAttributeAppointments));
        public ICommand HealthyLivingCommand => new Command(async () => await SwitchTapped(AppConstants.USER_ATTR_HEALTHY_LIVING, IsHealthyLivingSwitchToggled, _userAttributeHealthyLiving));
        
        #endregion

        #region -- Overrides --

        public NotificationSettingsViewModel(INavigationService navigationService, 
                                               IPageDialogService dialogService, 
                                               IApiService apiService,
                                               ILocalDbService localDbService) : base(navigationService, apiService)
        {
            Title = "Notification Settings";
            SideDrawerOpen = false;
            SelectedTab = Tab.More;
        }

        private async Task SwitchTapped(int attributeId, bool switchStatus, UserAttributeValues userAttributeValues)
        {
            // Convert.ToBoolean of a null string is false. With no stored attribute, turning a
            // switch off therefore saves nothing, while turning it on creates the attribute. A
            // stored "True" with the switch on also returns early.
            if (switchStatus == Convert.ToBoolean(userAttributeValues?.Value))
                return;

            await TaskUtilities.FireSafeAsync(SaveUpdateNotificationStatus(attributeId,switchStatus, userAttributeValues), this);
        }

        private async Task SwitchTappedEmailPromo(bool? switchStatus)
        {
            if (!switchStatus.HasValue)
                return;

            // The nullable bool interpolates as True or False, and the switch value is sent as the
            // stopPromoEmail value exactly as it is.
            var endPoint = $"user/PromoEmail?caseId={CaseId}&stopPromoEmail={switchStatus}";
            await JsonToObject<PatientProtocols>.PutAsync(_apiService, endPoint, string.Empty);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            await TaskUtilities.FireSafeAsync(GetNotificationStatus(), this);
        }

        private async Task GetNotificationStatus()
        {
            bool emailStatus = await JsonToObject<bool>.GetAsync(_apiService, $"user/GetPromoEmail?caseid={CaseId}");
            _userAttributeEmails = emailStatus;
            _userAttributeAppointments = await JsonToObject<UserAttributeValues>.GetAsync(_apiService, $"user/GetAttributeById?caseid={CaseId}&attributeid={AppConstants.USER_ATTR_APPOINTMENTS}");
            _userAttributeHealthyLiving = await JsonToObject<UserAttributeValues>.GetAsync(_apiService, $"user/GetAttributeById?caseid={CaseId}&attributeid={AppConstants.USER_ATTR_HEALTHY_LIVING}");

            // Switches with no stored attribute show as on. A stored Value turns a switch on only
            // when it reads as true, and text other than a boolean makes Convert.ToBoolean throw
            // FormatException.
            IsEmailsSwitchToggled = _userAttributeEmails == null ? true : _userAttributeEmails;
            IsAppointmentsSwitchToggled = _userAttributeAppointments == null || Convert.ToBoolean(_userAttributeAppointments?.Value);
            IsHealthyLivingSwitchToggled = _userAttributeHealthyLiving == null || Convert.ToBoolean(_userAttributeHealthyLiving?.Value);
        }

        private async Task SaveUpdateNotificationStatus(int attributeId, bool switchStatus, UserAttributeValues userAttributeValues)
        {
            // No cached attribute means a new one is created with id 0. CaseId must parse as an
            // int, or int.Parse throws.
            if (userAttributeValues == null)
            {
                var attribute = new UserAttributeValues()
                {
                    UserAttributeValueId = 0,
                    AttributeId = attributeId,
                    CaseId = int.Parse(CaseId),
                    Value = switchStatus.ToString(),
                    LastModifiedDate = DateTime.Now
                };
                userAttributeValues = await JsonToObject<UserAttributeValues>.PostAsync(_apiService, "user/attribute", JsonConvert.SerializeObject(attribute));
            }
            else
            {
                // An existing attribute is changed in place and sent with a PUT; the response
                // isn't kept, so the cache holds the local copy.
                userAttributeValues.Value = switchStatus.ToString();
                await JsonToObject<UserAttributeValues>.PutAsync(_apiService, "user/attribute", JsonConvert.SerializeObject(userAttributeValues));
            }

            // The result goes back into the field for that attribute id, and any other id leaves
            // both fields unchanged.
            switch (attributeId)
            {
                case AppConstants.USER_ATTR_APPOINTMENTS:
                    _userAttributeAppointments = userAttributeValues;
                    break;
                case AppConstants.USER_ATTR_HEALTHY_LIVING:
                    _userAttributeHealthyLiving = userAttributeValues;
                    break;
            }
        }

        #endregion
    }
}
