// Stand-in for Prism.Forms' XAML helpers: the navigation service kept on each page, the {NavigateTo} markup extension
// (Prism.Navigation.Xaml), and the behaviors that follow their element's binding context (Prism.Behaviors), among
// them EventToCommandBehavior, which runs a command when an event of the element is raised.
using System;
using System.Reflection;
using System.Windows.Input;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prism.Navigation.Xaml
{
    public static class Navigation
    {
        public static readonly BindableProperty NavigationServiceProperty = BindableProperty.CreateAttached("NavigationService",
            typeof(INavigationService), typeof(Navigation), null);

        // The page's own navigation service, made for it (from the application's container) on first use.
        public static INavigationService GetNavigationService(Page page)
        {
            var navigationService = (INavigationService)page.GetValue(NavigationServiceProperty);
            if (navigationService == null)
            {
                navigationService = (INavigationService)((PrismApplicationBase)Application.Current).Container.Resolve(typeof(INavigationService));
                ((IPageAware)navigationService).Page = page;
                page.SetValue(NavigationServiceProperty, navigationService);
            }
            return navigationService;
        }
    }

    // A command that navigates to Name from the page holding the element it is set on.
    [ContentProperty(nameof(Name))]
    public class NavigateToExtension : IMarkupExtension, ICommand
    {
        Element target;

        public string Name { get; set; }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter)
        {
            Element element = target;
            while (!(element is Page))
            {
                element = element.Parent;
            }
            await Navigation.GetNavigationService((Page)element).NavigateAsync(Name);
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            target = ((IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget))).TargetObject as Element;
            return this;
        }
    }
}

namespace Prism.Behaviors
{
    public class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject.BindingContext;
        }
    }

    public class EventToCommandBehavior : BehaviorBase<BindableObject>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
        public static readonly BindableProperty EventArgsParameterPathProperty = BindableProperty.Create(nameof(EventArgsParameterPath), typeof(string),
            typeof(EventToCommandBehavior));

        EventInfo eventInfo;
        Delegate handler;

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        // The property of the event's arguments (dotted for nested ones) that is handed to the command.
        public string EventArgsParameterPath { get => (string)GetValue(EventArgsParameterPathProperty); set => SetValue(EventArgsParameterPathProperty, value); }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: Can't find any event named '{EventName}' on attached type");
            handler = typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            eventInfo.RemoveEventHandler(bindable, handler);
            base.OnDetachingFrom(bindable);
        }

        void OnEventRaised(object sender, EventArgs eventArgs)
        {
            if (Command == null)
            {
                return;
            }
            object parameter = null;
            if (!string.IsNullOrEmpty(EventArgsParameterPath))
            {
                parameter = eventArgs;
                foreach (string part in EventArgsParameterPath.Split('.'))
                {
                    PropertyInfo property = parameter.GetType().GetRuntimeProperty(part) ?? throw new MissingMemberException($"{parameter.GetType().Name}.{part}");
                    parameter = property.GetValue(parameter);
                    if (parameter == null)
                    {
                        break;
                    }
                }
            }
            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
