// Stand-in for Prism's MVVM pieces (Prism.Core and Prism.Forms): BindableBase, DelegateCommand<T>, and the view-model
// locator that gives a page the view model registered for it when AutowireViewModel is set.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // Sets the field and raises PropertyChanged when the value differs; tells whether it changed.
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    public static class ViewModelLocationProvider
    {
        static readonly Dictionary<string, Type> viewModelTypes = new Dictionary<string, Type>();
        static Func<object, Type, object> viewModelFactory;

        public static void SetDefaultViewModelFactory(Func<object, Type, object> factory)
        {
            viewModelFactory = factory;
        }

        public static void Register(string viewTypeName, Type viewModelType)
        {
            lock (viewModelTypes)
            {
                viewModelTypes[viewTypeName] = viewModelType;
            }
        }

        // A view with no view model registered keeps its binding context.
        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContextCallback)
        {
            Type viewModelType;
            lock (viewModelTypes)
            {
                viewModelTypes.TryGetValue(view.GetType().ToString(), out viewModelType);
            }
            if (viewModelType != null)
            {
                setDataContextCallback(view, viewModelFactory(view, viewModelType));
            }
        }
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty = BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?),
            typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);
        public static void SetAutowireViewModel(BindableObject bindable, bool? value) => bindable.SetValue(AutowireViewModelProperty, value);

        static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool?)newValue == true)
            {
                ViewModelLocationProvider.AutoWireViewModelChanged(bindable, (view, viewModel) => ((BindableObject)view).BindingContext = viewModel);
            }
        }
    }
}

namespace Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => executeMethod((T)parameter);
    }
}
