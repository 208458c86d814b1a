/*
 * Loads and lays out the explanation page for one test set chosen by the previous page. On
 * navigation the set id is read from the parameters, then GetBatchInfo clears the bound
 * collections and fills the title and description from the local database. The annual-physical set
 * is shown as two grouped lists built from nine concurrent lookups, plus a flat list of other
 * health items. Any other set becomes one flat list of its item titles. Each list's height is
 * computed from its row count, and the back command returns to the previous page with a flag
 * saying it came from here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using InspireShared.SimsModels;
using InspirePhone.Helpers;
using InspirePhone.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace InspirePhone.ViewModels
{
    public class AboutBatchViewModel : BaseViewModel
    {
        /// <summary>
        /// Every lookup goes through this service, each wrapped in Task.Run so the query runs on a
        /// thread-pool thread rather than the calling one.
        /// </summary>
        private readonly ILocalDbService _localDbService;

        //Sets
        public const int AnnualPhysicalSetId = 1;
        /// <summary>
        /// Together with AnnualPhysicalSetId above, these are the public set ids; only
        /// AnnualPhysicalSetId is compared against the navigated setId, and the rest are keys for
        /// the item lookups of each annual-physical group.
        /// </summary>
        public const int FastingBloodLipidsSetId = 2;
        public const int BloodSugarsSetId = 3;
        public const int KidneyFunctionSetId = 4;
        public const int ThyroidFunctionSetId = 5;
        public const int LiverFunctionSetId = 6;
        public const int OtherHealthSetId = 230;

        //MhapItems
        private const int AnnualPhysicalMhapId = 63;
        /// <summary>
        /// Keys passed to GetMhapItem to fetch the heading title of each annual-physical group.
        /// </summary>
        private const int BloodSugarsMhapId = 64;
        private const int BloodPressureMhapId = 1;
        private const int FastingBloodLipidsMhapId = 65;
        private const int KidneyFunctionMhapId = 66;
        private const int ThyroidFunctionMhapId = 67;
        private const int LiverFunctionMhapId = 68;
        private const int CardiacTestMhapId = 9;
        private const int HeartBloodVesselRisksMhapId = 10;
        private const int BodyMassIndexMhapId = 40;

        /// <summary>
        /// Row height for the flat string lists (batch tests and other health); each such list also
        /// gets 20 extra, so 4 rows give 4 * 35 + 20 = 160.
        /// </summary>
        private const int ListRowHeight = 35;
        /// <summary>
        /// Height of each entry inside a grouped BatchTest list, applied by GetListGroupHeight.
        /// </summary>
        private const int GroupItemRowHeight = 30;
        

        /// <summary>
        /// Set chosen on navigation and read by every load below; it stays 0 when the parameter is
        /// missing or not an integer.
        /// </summary>
        private int setId;
        private string description;
        private bool isAnnualPhysical;
        private int batchListHeight;
        private string bodyMassIndexTest;
        private int heartTestsListHeight;
        private int otherOrgansListHeight;
        private int otherHealthListHeight;

        public AboutBatchViewModel(INavigationService navigationService, ILocalDbService localDbService, IApiService apiService) : base(navigationService, apiService)
        {
            _localDbService = localDbService;

            HeartTestsHeader = "Heart tests";
            OtherOrgansHeader = "Other organs";
            OtherHealthHeader = "Other health";

            // The collections are created once here and are only cleared and refilled later, so
            // views bound to them keep the same instances.
            HeartTestsList = new ObservableCollection<BatchTest>();
            OtherOrgansList = new ObservableCollection<BatchTest>();
            OtherHealthList = new ObservableCollection<string>();
            BatchTestsList = new ObservableCollection<string>();
        }

        // regular properties
        public string Description
        {
            get => description;
            set
            {
                SetProperty(ref description, value);
            }
        }

        public bool IsAnnualPhysical
        {
            get => isAnnualPhysical;
            set
            {
                SetProperty(ref isAnnualPhysical, value);
            }
        }

        // collection properties
        public ObservableCollection<string> BatchTestsList { get; set; }

        public int BatchListHeight
        {
            get => batchListHeight;
            set
            {
                SetProperty(ref batchListHeight, value);
            }
        }

        public ICommand BackCommand => new Command(async () => await BackButtonTapped());

        public string HeartTestsHeader { get; set; }

        public string OtherOrgansHeader { get; set; }

        public string OtherHealthHeader { get; set; }

        public ObservableCollection<BatchTest> HeartTestsList { get; set; }

        public ObservableCollection<BatchTest> OtherOrgansList { get; set; }

        public ObservableCollection<string> OtherHealthList { get; set; }

        public BatchTest BloodPressureTests { get; set; }

        public BatchTest FastingBloodLipidTests { get; set; }

        public BatchTest BloodSugarTests { get; set; }

        public BatchTest CardiacTests { get; set; }

        public BatchTest HeartBloodRiskTests { get; set; }

        public BatchTest KidneyFunctionTests { get; set; }

        public BatchTest ThyroidFunctionTests { get; set; }

        public BatchTest LiverFunctionTests { get; set; }

        public string BodyMassIndexTest
        {
            get => bodyMassIndexTest;
            set
            {
                SetProperty(ref bodyMassIndexTest, value);
            }
        }

        public int HeartTestsListHeight
        {
            get => heartTestsListHeight;
            set
            {
                SetProperty(ref heartTestsListHeight, value);
            }
        }

        public int OtherOrgansListHeight
        {
            get => otherOrgansListHeight;
            set
            {
                SetProperty(ref otherOrgansListHeight, value);
            }
        }

        public int OtherHealthListHeight
        {
            get => otherHealthListHeight;
            set
            {
                SetProperty(ref otherHealthListHeight, value);
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // TryParse must run before the load, since GetBatchInfo reads setId; on failure it
            // writes 0, which matches no set constant, so that page takes the flat-list path.
            Int32.TryParse(parameters["setId"]?.ToString(), out setId);

            await GetBatchInfo().FireSafeAsync(this, parameters);
        }
        
        private async Task GetBatchInfo()
        {
            // IsBusy covers the whole load and is only reset after the chosen branch has finished.
            IsBusy = true;

            //clear the lists if this has been called before
            HeartTestsList.Clear();
            OtherOrgansList.Clear();
            OtherHealthList.Clear();
            BatchTestsList.Clear();

            //check if annual physical
            if (setId == AnnualPhysicalSetId)
            {
                IsAnnualPhysical = true;
            }
            else
            {
                IsAnnualPhysical = false;
            }

            //get the title
            await GetTitle();

            //get the description
            await GetDescription();

            //if annual physical show list of tests
            if (IsAnnualPhysical)
            {
                await GetAnnualPhysical();
            }
            else
            {
                //if it's a batch of tests, show a simple list of tests
                await GetBatchTests();
            }

            IsBusy = false;
        }

        private async Task GetTitle()
        {
            // The title comes from the set record itself, while the description is reached through
            // its linked item in GetDescription.
            Title = await Task.Run(() => _localDbService.GetSet(setId).Title);
        }

        private async Task GetDescription()
        {
            // Two lookups: the set id maps to one item id, and that item's Body becomes the
            // description; the null-conditional leaves Description null when no item is returned
            // for the id.
            var mhapId = await Task.Run(() => _localDbService.GetMhapItemBySetId(setId));
            Description = await Task.Run(() => _localDbService.GetMhapItem(mhapId)?.Body);
        }

        private async Task GetAnnualPhysical()
        {
            // The nine loads run concurrently and each fills only its own property
            // (GetOtherHealthTests fills OtherHealthList), so none depends on another. The Adds
            // below must come after WhenAll, because before it the group properties are null on a
            // first load or still hold the previous set's groups.
            await Task.WhenAll(GetBloodPressureTests(),
                               GetFastingBloodLipidTests(),
                               GetBloodSugarTests(),
                               GetCardiacTests(),
                               GetHeartBloodRiskTests(),
                               GetKidneyFunctionTests(),
                               GetThyroidFunctionTests(),
                               GetLiverFunctionTests(),
                               GetOtherHealthTests());

            //Heart tests, the Tests will be the MhapItem titles heading and the items will be the corresponding set item titles
            HeartTestsList.Add(BloodPressureTests);
            HeartTestsList.Add(FastingBloodLipidTests);
            HeartTestsList.Add(BloodSugarTests);
            HeartTestsList.Add(CardiacTests);
            HeartTestsList.Add(HeartBloodRiskTests);

            // With five groups whose titles are at most 30 characters and whose entry counts,
            // blank rows included, are 3, 3, 3, 1 and 1, this gives 11 * 30 + 5 * 35 = 505.
            HeartTestsListHeight = GetListGroupHeight(HeartTestsList);

            //Other testss, the Tests will be the MhapItem titles heading and the items will be the corresponding set item titles
            OtherOrgansList.Add(KidneyFunctionTests);
            OtherOrgansList.Add(ThyroidFunctionTests);
            OtherOrgansList.Add(LiverFunctionTests);

            OtherOrgansListHeight = GetListGroupHeight(OtherOrgansList);
        }

        private async Task GetBatchTests()
        {
            // The set's items are loaded in one call and only their titles are kept, in the order
            // the service returns them.
            foreach (var item in await Task.Run(() => _localDbService.GetMhapItemsBySetId(setId).Select(x => x.Title).ToList()))
            {
                BatchTestsList.Add(item);
            }

            // A set with no items still gets a height of 20.
            BatchListHeight = BatchTestsList.Count * ListRowHeight + 20;
        }

        private async Task GetBloodPressureTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(BloodPressureMhapId)?.Title);
            // Unlike the other groups, blood pressure items come from sets looked up by name
            // rather than from the items of a set id.
            var items = await Task.Run(() => _localDbService.GetSetsByName("BloodPressure").Select(x => x.Title).ToList());

            //ensures height is equal to that of the other batch tests
            items.Add(" ");

            // The blank entry counts in batch.Count, which adds one 30-pixel row to this group in
            // GetListGroupHeight.
            BloodPressureTests = new BatchTest(title, items);
        }

        private async Task GetFastingBloodLipidTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(FastingBloodLipidsMhapId)?.Title);
            var items = await Task.Run(() => _localDbService.GetMhapItemsBySetId(FastingBloodLipidsSetId).Select(x => x.Title).ToList());

            //ensures height is equal to that of the other batch tests
            items.Add(" ");

            FastingBloodLipidTests = new BatchTest(title, items);
        }

        private async Task GetBloodSugarTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(BloodSugarsMhapId)?.Title);
            var items = await Task.Run(() => _localDbService.GetMhapItemsBySetId(BloodSugarsSetId).Select(x => x.Title).ToList());

            //ensures height is equal to that of the other batch tests
            items.Add(" ");

            BloodSugarTests = new BatchTest(title, items);
        }

        private async Task GetCardiacTests()
        {
            // Only the heading is loaded here; this group and the heart-risk group have no test
            // items of their own.
            var title = await Task.Run(() => _localDbService.GetMhapItem(CardiacTestMhapId)?.Title);

            //add a blank line so it's height is equal to the other batches
            var items = new List<string>() { " " };

            CardiacTests = new BatchTest(title, items);
        }

        private async Task GetHeartBloodRiskTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(HeartBloodVesselRisksMhapId)?.Title);

            //add a blank line so it's height is equal to the other batches
            var items = new List<string>() { " " };

            HeartBloodRiskTests = new BatchTest(title, items);
        }

        private async Task GetKidneyFunctionTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(KidneyFunctionMhapId)?.Title);
            var items = await Task.Run(() => _localDbService.GetMhapItemsBySetId(KidneyFunctionSetId).Select(x => x.Title).ToList());

            //ensures height is equal to that of the other batch tests
            items.Add(" ");

            KidneyFunctionTests = new BatchTest(title, items);
        }

        private async Task GetThyroidFunctionTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(ThyroidFunctionMhapId)?.Title);
            var items = await Task.Run(() => _localDbService.GetMhapItemsBySetId(ThyroidFunctionSetId).Select(x => x.Title).ToList());

            //ensures height is equal to that of the other batch tests
            items.Add(" ");

            ThyroidFunctionTests = new BatchTest(title, items);
        }

        private async Task GetLiverFunctionTests()
        {
            var title = await Task.Run(() => _localDbService.GetMhapItem(LiverFunctionMhapId)?.Title);
            var items = await Task.Run(() => _localDbService.GetMhapItemsBySetId(LiverFunctionSetId).Select(x => x.Title).ToList());

            //ensures height is equal to that of the other batch tests
            items.Add(" ");

            LiverFunctionTests = new BatchTest(title, items);
        }

        private async Task GetOtherHealthTests()
        {
            foreach (var item in await Task.Run(() => _localDbService.GetMhapItemsBySetId(OtherHealthSetId).Select(x => x.Title).ToList()))
            {
                OtherHealthList.Add(item);
            }

            // This is set during the concurrent loads in GetAnnualPhysical; with no items it is
            // 20.
            OtherHealthListHeight = OtherHealthList.Count * ListRowHeight + 20;
        }

        /// <summary>
        /// For each group, sums 30 per entry plus 20 when its title is longer than 30 characters,
        /// then adds 35 per group. Example: one group of 4 entries with a 35-character title gives
        /// 4 * 30 + 20 + 35 = 175. Every group's Title must be non-null, since its Length is read.
        /// </summary>
        private int GetListGroupHeight(IEnumerable<BatchTest> batches)
        {
            var height = 0;

            foreach (var batch in batches)
            {
                height += batch.Count * GroupItemRowHeight + (batch.Title.Length > 30 ? 20 : 0);
            }

            height += batches.Count() * 35;

            return height;
        }

        private async Task BackButtonTapped()
        {
            // The previous page can read navigatedFromAbout = true from its navigation parameters
            // to tell this return apart from other back navigations.
            var navParams = new NavigationParameters
            {
                { "navigatedFromAbout", true }
            };

            await _navigationService.GoBackAsync(navParams);
        }

        /// <summary>
        /// A list of test names that also carries a Title, so one object serves as both a group
        /// heading and its rows in a grouped list. The two-argument constructor copies the given
        /// names, so later changes to the passed list do not show here.
        /// </summary>
        public class BatchTest : List<string>
        {
            public string Title { get; set; }

            //for headers with no test
            public BatchTest(string title)
            {
                Title = title;
            }

            //for batches with tests
            public BatchTest(string title, List<string> tests) : base(tests)
            {
                Title = title;
            }
        }
    }
}
