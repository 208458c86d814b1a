/*
 * Runs a dismiss animation on a ViewCell through a two-way attached state. Setting Begin slides
 * the cell's view left, hides it, resets its offset and sets End, which flows back through the
 * binding. Setting None shows the view again, and InTransition and End have no case in the
 * handler.
 */
using System;

using Xamarin.Forms;

namespace InspirePhone.Behaviors
{
    public static class TransitionViewBehavior
    {
        public static readonly BindableProperty TransitionStateProperty =
            BindableProperty.CreateAttached("TransitionState", typeof(TransitionState), typeof(ViewCell), TransitionState.None, BindingMode.TwoWay, null, OnTransitionStateChanged);

        public enum TransitionState
        {
            None,
            Begin,
            InTransition,
            End
        }


        public static TransitionState GetTransitionState(BindableObject bindable)
        {
            return (TransitionState)bindable.GetValue(TransitionStateProperty);
        }

        public static void SetTransitionState(BindableObject bindable, TransitionState value)
        {
            bindable.SetValue(TransitionStateProperty, value);
        }

        static void OnTransitionStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is ViewCell viewCell))
            {
                return;
            }

            // Enum.ToObject accepts a boxed enum or an integral value, so either one maps to a
            // TransitionState.
            switch (Convert<TransitionState>(newValue))
            {
                case TransitionState.Begin:
                    TransitionView(viewCell);
                    break;
                case TransitionState.None:
                    viewCell.View.IsVisible = true;
                    break;
            }
        }

        /// <summary>
        /// Slides the view 1000 units left over 2000 ms with CubicIn; resetting the offset after
        /// hiding leaves the view in place for when None shows it again.
        /// </summary>
        static async void TransitionView(ViewCell viewCell)
        {
            var width = -1000;
            var heightUnchanged = 0;  // we are sliding horizontally to dismiss
            uint rate = 2000;
            await viewCell.View.TranslateTo(width, heightUnchanged, rate, Easing.CubicIn);
            
            viewCell.View.IsVisible = false;
            viewCell.View.TranslationX = 0d;

            // Setting End runs OnTransitionStateChanged again, which does nothing for End.
            SetTransitionState(viewCell, TransitionState.End);
        }

        static T Convert<T>(object o)
        {
            return (T)Enum.ToObject(typeof(T), o);
        }
    }
}
