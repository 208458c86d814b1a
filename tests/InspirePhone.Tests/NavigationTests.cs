using System.Collections.Generic;
using System.Linq;
using Prism.Commands;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;
using Xunit;

// Application.Current is one for the whole process: the tests that make an application take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InspirePhone.Tests
{
    public class FirstPage : ContentPage
    {
    }

    public class SecondPage : ContentPage
    {
    }

    public class ThirdPage : ContentPage
    {
    }

    public partial class LinksPage : ContentPage
    {
        public LinksPage()
        {
            InitializeComponent();
        }
    }

    public class Journal
    {
        public List<string> Calls { get; } = new List<string>();
    }

    public class PageViewModel : INavigationAware
    {
        readonly Journal journal;

        // Internal, as most of the app's view models are: the container must still build it.
        internal PageViewModel(INavigationService navigationService, Journal journal)
        {
            NavigationService = navigationService;
            this.journal = journal;
        }

        public INavigationService NavigationService { get; }
        public INavigationParameters Parameters { get; private set; }
        string PageName => ((IPageAware)NavigationService).Page.GetType().Name;

        public void OnNavigatingTo(INavigationParameters parameters)
        {
            Parameters = parameters;
            journal.Calls.Add("NavigatingTo " + PageName);
        }

        public void OnNavigatedFrom(INavigationParameters parameters) => journal.Calls.Add("NavigatedFrom " + PageName);

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            Parameters = parameters;
            journal.Calls.Add("NavigatedTo " + PageName);
        }
    }

    public class LinksViewModel
    {
        public List<string> Rows { get; } = new List<string> { "a", "b" };
        public string Tapped { get; private set; }
        public DelegateCommand<string> RowTappedCommand => new DelegateCommand<string>(row => Tapped = row);
    }

    public class NavigationApp : PrismApplication
    {
        public INavigationService Navigation => NavigationService;

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<Journal>();
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<FirstPage, PageViewModel>();
            containerRegistry.RegisterForNavigation<SecondPage, PageViewModel>();
            containerRegistry.RegisterForNavigation<ThirdPage, PageViewModel>();
            containerRegistry.RegisterForNavigation<LinksPage, LinksViewModel>();
        }

        protected override async void OnInitialized()
        {
            await NavigationService.NavigateAsync("NavigationPage/FirstPage");
        }
    }

    public class NavigationTests
    {
        readonly NavigationApp app = new NavigationApp();
        readonly List<string> calls;

        public NavigationTests()
        {
            calls = app.Container.Resolve<Journal>().Calls;
        }

        NavigationPage Main => (NavigationPage)app.MainPage;
        Page Top => app.MainPage.Navigation.ModalStack.LastOrDefault() ?? Main.CurrentPage;
        PageViewModel TopViewModel => (PageViewModel)Top.BindingContext;
        string[] Stack => Main.Navigation.NavigationStack.Select(p => p.GetType().Name).ToArray();

        [Fact]
        public void AppStartsOnItsFirstPageWithItsViewModel()
        {
            Assert.Equal(new[] { "FirstPage" }, Stack);
            Assert.Same(Top, ((IPageAware)TopViewModel.NavigationService).Page);
            Assert.Equal(new[] { "NavigatingTo FirstPage", "NavigatedTo FirstPage" }, calls);
        }

        [Fact]
        public async System.Threading.Tasks.Task PushByNameTakesQueryAndParametersInPrismOrder()
        {
            calls.Clear();
            INavigationResult result = await TopViewModel.NavigationService.NavigateAsync("SecondPage?fhirId=12", new NavigationParameters { { "cardName", "Mood" } });

            Assert.True(result.Success);
            Assert.Equal(new[] { "FirstPage", "SecondPage" }, Stack);
            Assert.Equal(new[] { "NavigatingTo SecondPage", "NavigatedFrom FirstPage", "NavigatedTo SecondPage" }, calls);
            INavigationParameters parameters = TopViewModel.Parameters;
            Assert.Equal("12", parameters["fhirId"]);
            Assert.Equal(12, parameters.GetValue<int>("fhirId"));
            Assert.Equal("Mood", parameters["cardName"]);
            Assert.True(parameters.ContainsKey("cardName"));
            Assert.Null(parameters["navigatedFrom"]);
            Assert.False(parameters.ContainsKey("navigatedFrom"));
        }

        [Fact]
        public async System.Threading.Tasks.Task GoBackHandsParametersToThePageBelow()
        {
            await TopViewModel.NavigationService.NavigateAsync("SecondPage");
            calls.Clear();
            await TopViewModel.NavigationService.GoBackAsync(new NavigationParameters { { "addedCustomItem", "Walk" } });

            Assert.Equal(new[] { "FirstPage" }, Stack);
            Assert.Equal(new[] { "NavigatingTo FirstPage", "NavigatedFrom SecondPage", "NavigatedTo FirstPage" }, calls);
            Assert.Equal("Walk", TopViewModel.Parameters["addedCustomItem"]);
            Assert.False((await TopViewModel.NavigationService.GoBackAsync()).Success);
        }

        [Fact]
        public async System.Threading.Tasks.Task RelativePathReplacesTheCurrentPage()
        {
            await TopViewModel.NavigationService.NavigateAsync("SecondPage");
            await TopViewModel.NavigationService.NavigateAsync("../ThirdPage");

            Assert.Equal(new[] { "FirstPage", "ThirdPage" }, Stack);
        }

        [Fact]
        public async System.Threading.Tasks.Task AbsolutePathResetsStackAndModalsAndUriPathLeadsBack()
        {
            await TopViewModel.NavigationService.NavigateAsync("SecondPage");
            string path = TopViewModel.NavigationService.GetNavigationUriPath();
            await TopViewModel.NavigationService.NavigateAsync("ThirdPage", null, useModalNavigation: true, animated: false);
            Assert.IsType<ThirdPage>(app.MainPage.Navigation.ModalStack.Single());
            Assert.Equal("/NavigationPage/FirstPage/SecondPage/ThirdPage?useModalNavigation=true", TopViewModel.NavigationService.GetNavigationUriPath());
            NavigationPage old = Main;

            await TopViewModel.NavigationService.NavigateAsync("/NavigationPage/ThirdPage?logout=1");
            Assert.NotSame(old, Main);
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.Equal(new[] { "ThirdPage" }, Stack);
            Assert.Equal("1", TopViewModel.Parameters["logout"]);

            Assert.Equal("/NavigationPage/FirstPage/SecondPage", path);
            await TopViewModel.NavigationService.NavigateAsync(path);
            Assert.Equal(new[] { "FirstPage", "SecondPage" }, Stack);
        }

        [Fact]
        public async System.Threading.Tasks.Task UnregisteredNameFailsWithoutThrowing()
        {
            calls.Clear();
            INavigationResult result = await TopViewModel.NavigationService.NavigateAsync("NoSuchPage");

            Assert.False(result.Success);
            Assert.NotNull(result.Exception);
            Assert.Equal(new[] { "FirstPage" }, Stack);
            Assert.Empty(calls);
        }

        [Fact]
        public async System.Threading.Tasks.Task XamlAutowiresViewModelRunsCommandsOnEventsAndNavigatesTo()
        {
            await TopViewModel.NavigationService.NavigateAsync("LinksPage");
            var page = (LinksPage)Top;
            var viewModel = (LinksViewModel)page.BindingContext;

            page.FindByName<ListView>("rows").NotifyRowTapped("b");
            Assert.Equal("b", viewModel.Tapped);

            page.FindByName<TapGestureRecognizer>("secondLink").SendTapped(null);
            Assert.Equal(new[] { "SecondPage" }, Stack);
        }
    }
}
