// Stand-in for Xamarin.Forms' ResourceDictionary, Style and Setter, behaviors and trigger actions (Xamarin.Forms.Core).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms
{
    public class ResourceDictionary : Dictionary<string, object>
    {
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        public Style()
        {
        }

        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; set; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        internal static void Apply(BindableObject target, Style oldStyle, Style newStyle)
        {
            foreach (Setter setter in oldStyle?.Setters ?? new Setter[0])
            {
                target.SetStyleValue(setter.Property, null, true);
            }
            foreach (Setter setter in newStyle?.Setters ?? new Setter[0])
            {
                target.SetStyleValue(setter.Property, setter.Value, false);
            }
        }
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    public abstract class Behavior : BindableObject
    {
        internal void AttachTo(BindableObject bindable)
        {
            OnAttachedTo(bindable);
        }

        internal void DetachFrom(BindableObject bindable)
        {
            OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }

    // Behaviors are attached to their element as they are added, and detached as they are removed.
    sealed class BehaviorCollection : Collection<Behavior>
    {
        readonly BindableObject owner;

        public BehaviorCollection(BindableObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.AttachTo(owner);
        }

        protected override void RemoveItem(int index)
        {
            Behavior item = this[index];
            base.RemoveItem(index);
            item.DetachFrom(owner);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveItem(Count - 1);
            }
        }
    }

    public abstract class TriggerAction<T> where T : BindableObject
    {
        protected abstract void Invoke(T sender);
    }
}
