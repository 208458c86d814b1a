/*
 * Lists the distinct titles of test and exam items in the local database in sorted order, and on
 * tap navigates to a detail route built from the matching item. The route is its DetailAction
 * followed by its ID, looked up by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InspireShared.SimsModels;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class TestEntryViewModel : BaseViewModel
    {
        readonly ILocalDbService _localDbService;

        public TestEntryViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService)
            : base(navigationService, apiService)
        {
            _localDbService = localDbService;
            Title = "Test Entry Page";
        }

        public ICommand CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigationService.GoBackAsync();
                    return;
                });
            }
        }


        /// <summary>
        /// A new DelegateCommand is built on each read of the property.
        /// </summary>
        public DelegateCommand<string> ItemTappedCommand => new DelegateCommand<string>(ItemTappedCommandExecuted);

        void ItemTappedCommandExecuted(string itemTapped)
        {
            // The navigation task is not awaited, but the lookup runs first, so an unknown title
            // throws on the tap itself.
            _navigationService.NavigateAsync(TestFilterDetails(itemTapped));
        }
        /// <summary>
        /// Concatenates DetailAction and ID with no separator, e.g. "DetailPage/" and 12 give
        /// "DetailPage/12"; a missing title throws ArgumentException.
        /// </summary>
        public string TestFilterDetails(string testName)
        {
            MhapItems selectedFilter = _localDbService.GetMhapItemByTitle(testName);
            if (selectedFilter == null)
            {
                throw new ArgumentException("SelectedFilter record not found!");
            }

            return $"{selectedFilter.DetailAction }{selectedFilter.ID}";
        }

        /// <summary>
        /// Recomputed from the database on every read; duplicate titles are dropped, then the list
        /// is sorted with the default string comparer.
        /// </summary>
        public List<String> FilterList
        {
            get
            {
                List<MhapItems> testsExams = _localDbService.GetMhapItemsTestExams();
                List<string> names = new List<string>();
                testsExams.ForEach(x => names.Add(x.Title));
                var unique = names.Distinct();
                return unique.OrderBy(x => x).ToList();
            }
        }
    }
}
