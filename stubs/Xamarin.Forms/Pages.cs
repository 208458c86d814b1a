// Stand-in for Xamarin.Forms' pages, navigation and Application (Xamarin.Forms.Core): NavigationPage keeps the page
// stack, Application the main page, modal stack, resources and its Properties (kept in a file, as on the device).
// DisplayAlert sends the alert to whoever plays the platform, through MessagingCenter as Xamarin.Forms does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;

namespace Xamarin.Forms.Internals
{
    public class AlertArguments
    {
        public AlertArguments(string title, string message, string accept, string cancel)
        {
            Title = title;
            Message = message;
            Accept = accept;
            Cancel = cancel;
        }

        public string Title { get; }
        public string Message { get; }
        public string Accept { get; }
        public string Cancel { get; }
        public TaskCompletionSource<bool> Result { get; } = new TaskCompletionSource<bool>();

        public void SetResult(bool result)
        {
            Result.TrySetResult(result);
        }
    }
}

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        void InsertPageBefore(Page page, Page before);
        void RemovePage(Page page);
    }

    public class Page : VisualElement
    {
        public const string AlertSignalName = "Xamarin.SendAlert";

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        public Page()
        {
            Navigation = new PageNavigation(this);
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public INavigation Navigation { get; }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return DisplayAlert(title, message, null, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var args = new AlertArguments(title, message, accept, cancel);
            MessagingCenter.Send(this, AlertSignalName, args);
            return args.Result.Task;
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }

        // The device's back button: true when the page handled it.
        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => ((Element)b).ReplaceLogicalChild(o, n));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);

        readonly List<Page> stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            Push(root);
        }

        public Page CurrentPage => stack.LastOrDefault();
        public Page RootPage => stack.FirstOrDefault();
        internal IReadOnlyList<Page> Stack => stack;

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        internal void Push(Page page)
        {
            stack.Add(page);
            AddLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
        }

        internal Page Pop()
        {
            if (stack.Count < 2)
            {
                return null;
            }
            Page page = stack[stack.Count - 1];
            Remove(page);
            return page;
        }

        internal void Insert(Page page, Page before)
        {
            stack.Insert(stack.IndexOf(before), page);
            AddLogicalChild(page);
        }

        internal void Remove(Page page)
        {
            stack.Remove(page);
            RemoveLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
            {
                return true;
            }
            return Pop() != null;
        }
    }

    // A page's Navigation: pushes go to the NavigationPage that holds it, modal pages to the application.
    sealed class PageNavigation : INavigation
    {
        readonly Page owner;

        public PageNavigation(Page owner)
        {
            this.owner = owner;
        }

        NavigationPage Host
        {
            get
            {
                for (Element element = owner; element != null; element = element.Parent)
                {
                    if (element is NavigationPage navigationPage)
                    {
                        return navigationPage;
                    }
                }
                throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
            }
        }

        List<Page> Modals => Application.Current?.Modals ?? new List<Page>();

        public IReadOnlyList<Page> NavigationStack => owner is NavigationPage || owner.Parent is NavigationPage ? Host.Stack : new[] { owner };
        public IReadOnlyList<Page> ModalStack => Modals;

        public Task PushAsync(Page page) => PushAsync(page, true);
        public Task<Page> PopAsync() => PopAsync(true);
        public Task PopToRootAsync() => PopToRootAsync(true);
        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task PushAsync(Page page, bool animated)
        {
            Host.Push(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync(bool animated)
        {
            return Task.FromResult(Host.Pop());
        }

        public Task PopToRootAsync(bool animated)
        {
            NavigationPage host = Host;
            while (host.Pop() != null)
            {
            }
            return Task.CompletedTask;
        }

        public Task PushModalAsync(Page page, bool animated)
        {
            Modals.Add(page);
            page.Parent = Application.Current;
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            List<Page> modals = Modals;
            Page page = modals.LastOrDefault();
            if (page != null)
            {
                modals.Remove(page);
                page.Parent = null;
            }
            return Task.FromResult(page);
        }

        public void InsertPageBefore(Page page, Page before)
        {
            Host.Insert(page, before);
        }

        public void RemovePage(Page page)
        {
            Host.Remove(page);
        }
    }

    public class Application : Element
    {
        Page mainPage;
        IDictionary<string, object> properties;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; set; }

        public Page MainPage
        {
            get => mainPage;
            set
            {
                ReplaceLogicalChild(mainPage, value);
                mainPage = value;
                OnPropertyChanged();
            }
        }

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        internal List<Page> Modals { get; } = new List<Page>();

        // Where Properties are kept between runs of the app: beside the program, as its own data folder on a device.
        static string PropertiesFile => Path.Combine(AppContext.BaseDirectory, "PropertyStore.forms");

        static DataContractSerializer Serializer => new DataContractSerializer(typeof(Dictionary<string, object>));

        public IDictionary<string, object> Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new Dictionary<string, object>();
                    if (File.Exists(PropertiesFile))
                    {
                        using (XmlReader reader = XmlReader.Create(PropertiesFile))
                        {
                            properties = (Dictionary<string, object>)Serializer.ReadObject(reader);
                        }
                    }
                }
                return properties;
            }
        }

        public Task SavePropertiesAsync()
        {
            lock (Properties)
            {
                using (XmlWriter writer = XmlWriter.Create(PropertiesFile))
                {
                    Serializer.WriteObject(writer, properties);
                }
            }
            return Task.CompletedTask;
        }

        public IPlatformElementConfiguration<T, Application> On<T>() where T : IConfigPlatform
        {
            return new PlatformConfiguration<T, Application>(this);
        }

        protected virtual void OnStart()
        {
        }

        // The platform's side of the application's life.
        public void SendStart() => OnStart();
    }
}
