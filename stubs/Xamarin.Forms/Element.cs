// Stand-in for Xamarin.Forms' element tree (Xamarin.Forms.Core): Element with its parent, logical children and name
// scope, VisualElement and View with their plain visual properties (no layout, no drawing), styles and behaviors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name)
        {
            return names.TryGetValue(name, out object found) ? found : null;
        }

        public void RegisterName(string name, object scopedElement)
        {
            if (names.ContainsKey(name))
            {
                throw new ArgumentException($"An element with the name \"{name}\" already exists in this NameScope");
            }
            names[name] = scopedElement;
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            return (T)element.FindByName(name);
        }
    }

    public abstract class Element : BindableObject
    {
        readonly List<Element> logicalChildren = new List<Element>();
        Element parent;

        public Element Parent
        {
            get => parent;
            set
            {
                if (parent == value)
                {
                    return;
                }
                parent = value;
                SetInheritedBindingContext(this, value?.BindingContext);
                OnParentSet();
                OnPropertyChanged(nameof(Parent));
            }
        }

        public string StyleId { get; set; }

        // The children a renderer would walk (content, layout children, cells' views, spans, gesture recognizers).
        public IReadOnlyList<Element> LogicalChildren => logicalChildren;

        internal INameScope NameScope { get; set; }

        public object FindByName(string name)
        {
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element.NameScope != null)
                {
                    return element.NameScope.FindByName(name);
                }
            }
            return null;
        }

        protected virtual void OnParentSet()
        {
        }

        // A control that holds other elements makes them its logical children: they take its BindingContext.
        protected internal void AddLogicalChild(Element child)
        {
            if (child != null)
            {
                logicalChildren.Add(child);
                child.Parent = this;
            }
        }

        protected internal void RemoveLogicalChild(Element child)
        {
            if (child != null && logicalChildren.Remove(child) && child.Parent == this)
            {
                child.Parent = null;
            }
        }

        protected internal void ReplaceLogicalChild(object oldValue, object newValue)
        {
            RemoveLogicalChild(oldValue as Element);
            AddLogicalChild(newValue as Element);
        }

        protected override void OnBindingContextChanged()
        {
            foreach (Element child in logicalChildren.ToArray())
            {
                SetInheritedBindingContext(child, BindingContext);
            }
            base.OnBindingContextChanged();
        }
    }

    // A collection whose items are the owner's logical children (the controls of the other libraries' stand-ins use it too).
    public class ElementCollection<T> : ObservableCollection<T> where T : class
    {
        readonly Element owner;

        public ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                owner.RemoveLogicalChild(item as Element);
            }
            base.ClearItems();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            foreach (T item in e.OldItems ?? new T[0])
            {
                owner.RemoveLogicalChild(item as Element);
            }
            foreach (T item in e.NewItems ?? new T[0])
            {
                owner.AddLogicalChild(item as Element);
            }
            base.OnCollectionChanged(e);
        }
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement), null,
            propertyChanged: (b, o, n) => Style.Apply(b, (Style)o, (Style)n));

        ResourceDictionary resources;

        public VisualElement()
        {
            Behaviors = new BehaviorCollection(this);
        }

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty) && IsEnabledCore; set => SetValue(IsEnabledProperty, value); }

        protected virtual bool IsEnabledCore => true;

        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty); set => SetValue(MinimumHeightRequestProperty, value); }
        public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty); set => SetValue(MinimumWidthRequestProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty); set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public ResourceDictionary Resources { get => resources ?? (resources = new ResourceDictionary()); set => resources = value; }

        public IList<Behavior> Behaviors { get; }

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        // The renderer stand-in moves the focus: these raise the events the platform would.
        public bool Focus()
        {
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public View()
        {
            GestureRecognizers = new ElementCollection<IGestureRecognizer>(this);
        }

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }

        public IList<IGestureRecognizer> GestureRecognizers { get; }
    }

    public static class ViewExtensions
    {
        // No animation: the view takes its end position on the next turn of the main loop, after the change that began it.
        public static async Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            await Task.Yield();
            view.TranslationX = x;
            view.TranslationY = y;
            return true;
        }
    }

    public class Easing
    {
        public static readonly Easing Linear = new Easing();
        public static readonly Easing CubicIn = new Easing();
    }
}
