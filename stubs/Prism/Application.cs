// Stand-in for Prism.Forms' application and container (Prism, Prism.Ioc, Prism.DryIoc): the container registrations an
// app makes in RegisterTypes, pages registered for navigation with their view models, and PrismApplication, which
// registers Prism's own services, lets the app register its own, then calls OnInitialized. The container hands on to
// Unity, which also builds internal constructors; a view model gets its own page's navigation service.
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterInstance(Type type, object instance);
        void RegisterSingleton(Type from, Type to);
        void Register(Type from, Type to);
    }

    public interface IContainerProvider
    {
        // Each (Type, Instance) given is used for a dependency of that type, in place of the registered one.
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    public static class IContainerRegistryExtensions
    {
        public static void RegisterInstance<TInterface>(this IContainerRegistry containerRegistry, TInterface instance)
        {
            containerRegistry.RegisterInstance(typeof(TInterface), instance);
        }

        public static void RegisterSingleton<T>(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton(typeof(T), typeof(T));
        }

        public static void RegisterSingleton<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom
        {
            containerRegistry.RegisterSingleton(typeof(TFrom), typeof(TTo));
        }

        public static void Register<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom
        {
            containerRegistry.Register(typeof(TFrom), typeof(TTo));
        }

        // The page is navigated to by name (its class name unless one is given).
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null) where TView : Page
        {
            PageNavigationRegistry.Register(name ?? typeof(TView).Name, typeof(TView));
        }

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null) where TView : Page
        {
            containerRegistry.RegisterForNavigation<TView>(name);
            ViewModelLocationProvider.Register(typeof(TView).ToString(), typeof(TViewModel));
        }
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider containerProvider)
        {
            return (T)containerProvider.Resolve(typeof(T));
        }
    }

    sealed class UnityContainerExtension : IContainerExtension
    {
        readonly IUnityContainer container = new UnityContainer();

        public void RegisterInstance(Type type, object instance) => container.RegisterInstance(type, instance);
        public void RegisterSingleton(Type from, Type to) => container.RegisterSingleton(from, to);
        public void Register(Type from, Type to) => container.RegisterType(from, to);

        public object Resolve(Type type, params (Type Type, object Instance)[] parameters)
        {
            return container.Resolve(type, parameters.Select(p => (ResolverOverride)new DependencyOverride(p.Type, p.Instance)).ToArray());
        }
    }
}

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        readonly IContainerExtension containerExtension;

        protected PrismApplicationBase()
        {
            containerExtension = CreateContainerExtension();
            ViewModelLocationProvider.SetDefaultViewModelFactory((view, type) => view is Page page
                ? Container.Resolve(type, (typeof(INavigationService), Navigation.Xaml.Navigation.GetNavigationService(page)))
                : Container.Resolve(type));
            containerExtension.Register(typeof(INavigationService), typeof(PageNavigationService));
            containerExtension.RegisterSingleton(typeof(IPageDialogService), typeof(PageDialogService));
            containerExtension.RegisterSingleton(typeof(IDeviceService), typeof(DeviceService));
            RegisterTypes(containerExtension);
            NavigationService = Container.Resolve<INavigationService>();
            OnInitialized();
        }

        public IContainerProvider Container => containerExtension;

        // Navigates from the main page (no page of its own).
        protected INavigationService NavigationService { get; set; }

        protected abstract IContainerExtension CreateContainerExtension();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected override IContainerExtension CreateContainerExtension() => new UnityContainerExtension();
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    // The alert goes through the page on top (DisplayAlert), which hands it to the platform.
    public class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            Page main = Application.Current.MainPage;
            return (main.Navigation.ModalStack.LastOrDefault() ?? main).DisplayAlert(title, message, cancelButton);
        }
    }

    // Prism's device service; the app takes it but calls nothing on it.
    public interface IDeviceService
    {
    }

    public class DeviceService : IDeviceService
    {
    }
}
