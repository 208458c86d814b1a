/*
 * Lets the user narrow several chosen bothers down to one to focus on, then passes that choice on.
 * The constructor builds the formatted header and an empty list. On the first arrival the list is
 * filled from the SelectedBothers held in the shared mood-flow data, so coming back to the page
 * keeps the existing items and selection. Tapping an item sets Next from that item's state. Next
 * writes the first selected item into FocusOn and sends the whole mood-flow data to the control
 * page.
 */
using System;
using System.Linq;
using System.Windows.Input;
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspirePhone.Services;
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class BothersFocusOnViewModel : MoodFlowViewModel, INavBarAware
    {
        readonly IPageDialogService _dialogService;
        readonly ILocalDbService _localDbService;

        public BothersFocusOnViewModel(INavigationService navigationService,
                               IPageDialogService dialogService,
                               ApiService apiService,
                               ILocalDbService localDbService) : base(navigationService, apiService)
        {
            _dialogService = dialogService;
            _localDbService = localDbService;

            Title = "Bothers";
            // Next stays disabled until an item is tapped into the selected state.
            IsNextButtonEnabled = false;

            SetHeader();
            BothersList = new SelectableObservableCollection<string>();
        }

        public FormattedString BothersFocusOnHeader { get; set; }
        public SelectableObservableCollection<string> BothersList { get; set; }
        public bool ShowBackButton => true;

        bool isNextButtonEnabled;
        public bool IsNextButtonEnabled
        {
            get => isNextButtonEnabled;
            set => SetProperty(ref isNextButtonEnabled, value);
        }

        /// <summary>
        /// Each read of these expression-bodied properties creates a new Command instance.
        /// </summary>
        public ICommand BotherItemCommand => new Command<SelectableItem>(BotherItemTapped);
        public ICommand NextCommand => new Command(async () => await NextButtonTapped());

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
           
            // Loading only when the list is empty keeps a return to this page from rebuilding the
            // list and dropping the user's selection.
            if (BothersList.Count == 0)
            {
                GetSelectedBothers();
            }
        }

        void BotherItemTapped(SelectableItem item)
        {
            // Next follows only the tapped item, so deselecting it disables Next.
            IsNextButtonEnabled = item.IsSelected;
        }

        async System.Threading.Tasks.Task NextButtonTapped()
        {
            // With nothing selected, FirstOrDefault yields null and FocusOn becomes null rather
            // than throwing.
            MoodFlowData.FocusOn = BothersList.SelectedItems.FirstOrDefault()?.Data;

            var navParams = new NavigationParameters();
            navParams.Add(App.MoodFlowParamKey, MoodFlowData);

            await _navigationService.NavigateAsync("BothersControlPage", navParams);
        }

        void SetHeader()
        {
            var header = new FormattedString();
            header.Spans.Add(new Span { Text = "It helps to focus on one thing at a time. " });
            header.Spans.Add(new Span { Text = "Pick one thing you want to focus on now.", FontSize = 24, FontAttributes = FontAttributes.Bold });

            BothersFocusOnHeader = header;
        }

        private void GetSelectedBothers()
        {
            BothersList.Clear();

            foreach (var bother in MoodFlowData.SelectedBothers)
            {
                BothersList.Add(new SelectableItem<string>(bother));
            }
        }
    }
}
