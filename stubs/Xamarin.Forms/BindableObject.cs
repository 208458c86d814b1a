// Stand-in for Xamarin.Forms' BindableObject and BindableProperty (Xamarin.Forms.Core): property values with
// defaults, change callbacks, PropertyChanged, bindings and the inherited BindingContext.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public sealed class BindableProperty
    {
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator)
        {
            PropertyName = propertyName;
            ReturnType = returnType;
            DeclaringType = declaringType;
            DefaultValue = defaultValue == null && returnType.IsValueType ? Activator.CreateInstance(returnType) : defaultValue;
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
        }

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        internal ValidateValueDelegate ValidateValue { get; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; }
        internal BindingPropertyChangingDelegate PropertyChanging { get; }
        internal CoerceValueDelegate CoerceValue { get; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }

        public override string ToString()
        {
            return DeclaringType.Name + "." + PropertyName;
        }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object),
            typeof(BindableObject), null, propertyChanged: (b, o, n) => b.BindingContextChangedCore());

        class Slot
        {
            public object Value;
            public bool IsSet;
            public bool FromStyle;
            public BindingExpression Binding;
        }

        readonly Dictionary<BindableProperty, Slot> slots = new Dictionary<BindableProperty, Slot>();
        object inheritedContext;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        Slot GetSlot(BindableProperty property, bool create)
        {
            if (!slots.TryGetValue(property, out Slot slot) && create)
            {
                slot = new Slot();
                slot.Value = property.DefaultValueCreator != null ? property.DefaultValueCreator(this) : property.DefaultValue;
                slots[property] = slot;
            }
            return slot;
        }

        public object GetValue(BindableProperty property)
        {
            Slot slot = GetSlot(property, property.DefaultValueCreator != null);
            if (property == BindingContextProperty && (slot == null || !slot.IsSet && slot.Binding == null))
            {
                return inheritedContext;
            }
            return slot != null ? slot.Value : property.DefaultValue;
        }

        public bool IsSet(BindableProperty property)
        {
            return slots.TryGetValue(property, out Slot slot) && slot.IsSet;
        }

        public void SetValue(BindableProperty property, object value)
        {
            BindingExpression binding = GetSlot(property, true).Binding;
            if (binding != null && binding.Mode != BindingMode.TwoWay && binding.Mode != BindingMode.OneWayToSource)
            {
                RemoveBinding(property);
            }
            SetValueFromRenderer(property, value);
        }

        // A value the control or the platform gives: the property keeps its binding, which passes the value on to its source
        // before the change is told (a Toggled handler reads the new value in its view model).
        internal void SetValueFromRenderer(BindableProperty property, object value)
        {
            SetValueCore(property, value, true, true);
        }

        internal void SetValueCore(BindableProperty property, object value, bool markSet, bool toSource = false)
        {
            value = TypeConversion.ConvertTo(value, property.ReturnType);
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            }
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }
            Slot slot = GetSlot(property, true);
            object old = property == BindingContextProperty ? BindingContext : slot.Value;
            slot.IsSet |= markSet;
            bool changed = !Equals(old, value);
            if (changed)
            {
                property.PropertyChanging?.Invoke(this, old, value);
                OnPropertyChanging(property.PropertyName);
            }
            slot.Value = value;
            if (toSource)
            {
                slot.Binding?.UpdateSource();
            }
            if (!changed)
            {
                return;
            }
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, value);
        }

        // A style's value gives way to one set on the element itself or bound to it.
        internal void SetStyleValue(BindableProperty property, object value, bool clear)
        {
            Slot slot = GetSlot(property, true);
            if (slot.IsSet || slot.Binding != null || clear && !slot.FromStyle)
            {
                return;
            }
            slot.FromStyle = !clear;
            SetValueCore(property, clear ? property.DefaultValue : value, false);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            RemoveBinding(targetProperty);
            var expression = new BindingExpression(this, targetProperty, (Binding)binding);
            GetSlot(targetProperty, true).Binding = expression;
            expression.Apply(targetProperty == BindingContextProperty ? inheritedContext : BindingContext);
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (slots.TryGetValue(property, out Slot slot) && slot.Binding != null)
            {
                slot.Binding.Detach();
                slot.Binding = null;
            }
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            Slot slot = bindable.GetSlot(BindingContextProperty, true);
            if (slot.IsSet && slot.Binding == null)
            {
                return;
            }
            object old = bindable.BindingContext;
            bindable.inheritedContext = value;
            if (slot.Binding != null)
            {
                slot.Binding.Apply(value);
            }
            else if (!Equals(old, value))
            {
                bindable.OnPropertyChanging(nameof(BindingContext));
                bindable.OnPropertyChanged(nameof(BindingContext));
                bindable.BindingContextChangedCore();
            }
        }

        // The own bindings follow the new context first, then the children (Element) and the event.
        void BindingContextChangedCore()
        {
            object context = BindingContext;
            foreach (KeyValuePair<BindableProperty, Slot> pair in new List<KeyValuePair<BindableProperty, Slot>>(slots))
            {
                if (pair.Key != BindingContextProperty)
                {
                    pair.Value.Binding?.Apply(context);
                }
            }
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
    }
}
