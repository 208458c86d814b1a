/*
 * Attached properties let a bound value scroll a ListView. When ScrollToCard changes on a
 * ListView, the view scrolls with animation to the new item. The item is placed according to
 * ScrollToPosition, which defaults to MakeVisible; bindables other than a ListView are ignored.
 */
using Xamarin.Forms;

namespace InspirePhone.Behaviors
{
    public static class ScrollToCardBehavior
    {
        public static readonly BindableProperty ScrollToCardProperty =
            BindableProperty.CreateAttached("ScrollToCard", typeof(object), typeof(ListView), null, BindingMode.OneWay, null, OnScrollToCardPropertyChanged);

        public static readonly BindableProperty ScrollToPositionProperty =
            BindableProperty.CreateAttached("ScrollToPosition", typeof(ScrollToPosition), typeof(ListView), ScrollToPosition.MakeVisible, BindingMode.OneWay, null, null);


        public static object GetScrollToCardProperty(BindableObject bindable)
        {
            return bindable.GetValue(ScrollToCardProperty);
        }


        public static void SetScrollToCardProperty(BindableObject bindable, object value)
        {
            bindable.SetValue(ScrollToCardProperty, value);
        }

        public static ScrollToPosition GetScrollToPositionProperty(BindableObject bindable)
        {
            return (ScrollToPosition)bindable.GetValue(ScrollToPositionProperty);
        }

        public static void SetScrollToPositionProperty(BindableObject bindable, ScrollToPosition value)
        {
            bindable.SetValue(ScrollToPositionProperty, value);
        }

        /// <summary>
        /// Runs only when the value actually changes, so setting the same item again does not
        /// scroll.
        /// </summary>
        static void OnScrollToCardPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is ListView view))
            {
                return;
            }

            // The position is read when the item changes, so set ScrollToPosition first for it to
            // apply.
            var scrollToPosition = GetScrollToPositionProperty(view);
            view.ScrollTo(newValue, scrollToPosition, true);
        }
    }
}
