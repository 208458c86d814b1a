// Stand-in for Prism.Forms' navigation (Prism.Navigation): pages navigated to by their registered name or by a path
// ("NavigationPage/HomePage", "../ErrorPage", "/NavigationPage/LoggedInPage?logout=1"), parameters from the caller and
// the query string, the INavigationAware calls in Prism's order, going back, and the path of the current page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        object this[string key] { get; }
        void Add(string key, object value);
        bool ContainsKey(string key);
        T GetValue<T>(string key);
    }

    public class NavigationParameters : INavigationParameters
    {
        readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        // The parameters of a query string such as "fhirId=12&logout=1"; the values stay strings.
        public NavigationParameters(string query)
        {
            foreach (string pair in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                Add(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : "");
            }
        }

        // The first value under that key, null for a key that isn't there.
        public object this[string key] => entries.FirstOrDefault(e => e.Key == key).Value;

        public void Add(string key, object value)
        {
            entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public bool ContainsKey(string key) => entries.Any(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            object value = this[key];
            if (value == null || value is T)
            {
                return value == null ? default(T) : (T)value;
            }
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    // The page whose view model holds the navigation service: navigation starts from it.
    public interface IPageAware
    {
        Page Page { get; set; }
    }

    // The names pages are registered under for navigation.
    static class PageNavigationRegistry
    {
        static readonly Dictionary<string, Type> pageTypes = new Dictionary<string, Type>();

        public static void Register(string name, Type pageType)
        {
            lock (pageTypes)
            {
                pageTypes[name] = pageType;
            }
        }

        public static Type GetPageType(string name)
        {
            lock (pageTypes)
            {
                return pageTypes.TryGetValue(name, out Type type) ? type : null;
            }
        }

        public static string GetName(Page page)
        {
            lock (pageTypes)
            {
                return pageTypes.FirstOrDefault(p => p.Value == page.GetType()).Key ?? page.GetType().Name;
            }
        }
    }

    public class PageNavigationService : INavigationService, IPageAware
    {
        internal const string UseModalNavigationKey = "useModalNavigation";
        const string RemovePageSegment = "..";

        public Page Page { get; set; }

        static Application App => Application.Current;

        // A segment or path that fails (no page registered under a name, no NavigationPage for "../") leaves the pages
        // as they were and answers a failed result: nothing is thrown.
        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                var segments = new Queue<string>(name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
                Page current = name.StartsWith("/") ? null : Page ?? App.MainPage;
                Page from = Visible(Page ?? App.MainPage);

                // "../" removes the current page from its NavigationPage (once the new pages are pushed), "../../" the one below too.
                var navigationPage = current?.Parent as NavigationPage;
                var removed = new List<Page>();
                while (segments.Count > 0 && segments.Peek() == RemovePageSegment)
                {
                    segments.Dequeue();
                    IReadOnlyList<Page> stack = navigationPage?.Navigation.NavigationStack ?? throw new InvalidOperationException("../ needs a page in a NavigationPage");
                    removed.Add(stack[stack.Count - 1 - removed.Count]);
                }

                var pages = new List<(Page Page, INavigationParameters Parameters, bool? Modal)>();
                foreach (string segment in segments)
                {
                    string[] parts = segment.Split(new[] { '?' }, 2);
                    var segmentParameters = new NavigationParameters(parts.Length > 1 ? parts[1] : null);
                    foreach (KeyValuePair<string, object> pair in parameters ?? new NavigationParameters())
                    {
                        segmentParameters.Add(pair.Key, pair.Value);
                    }
                    bool? modal = segmentParameters.ContainsKey(UseModalNavigationKey) ? segmentParameters.GetValue<bool>(UseModalNavigationKey) : useModalNavigation;
                    pages.Add((CreatePage(parts[0]), segmentParameters, modal));
                }
                if (pages.Count == 0)
                {
                    throw new ArgumentException($"No page to navigate to in '{name}'");
                }

                if (current == null)
                {
                    // A path from the root replaces the main page, and closes the modal pages over it (before the new
                    // pages are told, so that a page they open at once stays open).
                    INavigation navigation = pages[0].Page.Navigation;
                    while (navigation.ModalStack.Count > 0)
                    {
                        await navigation.PopModalAsync(false);
                    }
                }
                foreach (var page in pages)
                {
                    Invoke<INavigatingAware>(page.Page, aware => aware.OnNavigatingTo(page.Parameters));
                }
                if (current == null)
                {
                    App.MainPage = pages[0].Page;
                }
                else
                {
                    await Push(current, pages[0].Page, pages[0].Modal, animated);
                }
                for (int i = 1; i < pages.Count; i++)
                {
                    await Push(pages[i - 1].Page, pages[i].Page, pages[i].Modal, animated);
                }
                foreach (Page page in removed)
                {
                    navigationPage.Navigation.RemovePage(page);
                }
                Invoke<INavigatedAware>(from, aware => aware.OnNavigatedFrom(pages[0].Parameters));
                foreach (var page in pages)
                {
                    Invoke<INavigatedAware>(page.Page, aware => aware.OnNavigatedTo(page.Parameters));
                }
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                return new NavigationResult { Exception = e };
            }
        }

        // Pops the page from its NavigationPage, or closes it (or the NavigationPage holding it) when it is modal. As in
        // Prism 7, the page below is told it is navigated to (OnNavigatingTo) before the pop, then OnNavigatedTo after.
        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                Page page = Visible(Page ?? App.MainPage);
                var backParameters = new NavigationParameters();
                foreach (KeyValuePair<string, object> pair in parameters ?? new NavigationParameters())
                {
                    backParameters.Add(pair.Key, pair.Value);
                }
                bool modal = useModalNavigation ?? page.Navigation.NavigationStack.Count < 2;
                IReadOnlyList<Page> stack = modal ? page.Navigation.ModalStack : page.Navigation.NavigationStack;
                Page top = modal ? page.Parent as NavigationPage ?? page : page;
                if (stack.LastOrDefault() != top || !modal && stack.Count < 2)
                {
                    throw new InvalidOperationException($"{page.GetType().Name} has no page to go back to");
                }
                Page previous = Visible(stack.Count > 1 ? stack[stack.Count - 2] : App.MainPage);
                Invoke<INavigatingAware>(previous, aware => aware.OnNavigatingTo(backParameters));
                await (modal ? page.Navigation.PopModalAsync(animated) : page.Navigation.PopAsync(animated));
                Invoke<INavigatedAware>(page, aware => aware.OnNavigatedFrom(backParameters));
                Invoke<INavigatedAware>(previous, aware => aware.OnNavigatedTo(backParameters));
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                return new NavigationResult { Exception = e };
            }
        }

        Page CreatePage(string name)
        {
            Type type = PageNavigationRegistry.GetPageType(name) ?? throw new KeyNotFoundException($"No page is registered for navigation with the name '{name}'");
            var page = (Page)Activator.CreateInstance(type);
            if (ViewModelLocator.GetAutowireViewModel(page) == null)
            {
                ViewModelLocator.SetAutowireViewModel(page, true);
            }
            return page;
        }

        // Into the NavigationPage that the page is (or is in), else modal; useModalNavigation decides when it is given.
        static Task Push(Page from, Page page, bool? useModalNavigation, bool animated)
        {
            bool modal = useModalNavigation ?? !(from is NavigationPage || from.Parent is NavigationPage);
            return modal ? from.Navigation.PushModalAsync(page, animated) : from.Navigation.PushAsync(page, animated);
        }

        static Page Visible(Page page) => page is NavigationPage navigationPage ? navigationPage.CurrentPage : page;

        // Prism calls the page, then its view model.
        static void Invoke<T>(Page page, Action<T> action) where T : class
        {
            if (page is T view)
            {
                action(view);
            }
            if (page?.BindingContext is T viewModel)
            {
                action(viewModel);
            }
        }
    }

    public static class INavigationServiceExtensions
    {
        // The path from the main page through the navigation and modal stacks to the service's page, such as
        // "/NavigationPage/HomePage/MoodPage": navigating to it again builds the same pages.
        public static string GetNavigationUriPath(this INavigationService navigationService)
        {
            Page target = ((IPageAware)navigationService).Page;
            Page main = Application.Current.MainPage;
            var segments = new List<string>();
            // While the app makes its first page (no main page yet), the modal pages are the only roots.
            foreach (Page root in new[] { main }.Concat(target.Navigation.ModalStack).Where(root => root != null))
            {
                string modal = root == main ? "" : $"?{PageNavigationService.UseModalNavigationKey}=true";
                foreach (Page page in root is NavigationPage ? new[] { root }.Concat(root.Navigation.NavigationStack) : new[] { root })
                {
                    segments.Add(PageNavigationRegistry.GetName(page) + modal);
                    modal = "";
                    if (page == target)
                    {
                        return "/" + string.Join("/", segments);
                    }
                }
            }
            return "/" + string.Join("/", segments);
        }
    }
}
