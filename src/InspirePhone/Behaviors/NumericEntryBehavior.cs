/*
 * Restricts an Entry to text that parses as a double. On each text change, empty text is allowed,
 * text that parses is written back trimmed, and anything else brings back the previous text. The
 * handler is added on attach and removed on detach.
 */
using System;

using Xamarin.Forms;

namespace InspirePhone.Behaviors
{
    public class NumericEntryBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);

            bindable.TextChanged += TextChanged_Handler;
        }

        private void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }

            // For example, typing 12a after 12 puts 12 back.
            if (double.TryParse(e.NewTextValue, out _))
            {
                ((Entry)sender).Text = e.NewTextValue.Trim();
            }
            else
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= TextChanged_Handler;
            
            base.OnDetachingFrom(bindable);
        }
    }
}
