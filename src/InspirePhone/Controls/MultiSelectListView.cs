using System.Windows.Input;
using InspirePhone.Models;
using Xamarin.Forms;

namespace InspirePhone.Controls
{
    /// <summary>
    /// Attached properties that make a ListView of SelectableItems selectable: a tapped item's IsSelected is
    /// toggled (with IsMultiSelect false, the other items are cleared when one is selected), then ItemCommand
    /// runs with the item.
    /// </summary>
    public static class MultiSelectListView
    {
        public static readonly BindableProperty IsMultiSelectProperty = BindableProperty.CreateAttached("IsMultiSelect", typeof(bool), typeof(MultiSelectListView), false,
            propertyChanged: OnAttached);

        public static readonly BindableProperty ItemCommandProperty = BindableProperty.CreateAttached("ItemCommand", typeof(ICommand), typeof(MultiSelectListView), null,
            propertyChanged: OnAttached);

        public static bool GetIsMultiSelect(BindableObject view) => (bool)view.GetValue(IsMultiSelectProperty);

        public static void SetIsMultiSelect(BindableObject view, bool value) => view.SetValue(IsMultiSelectProperty, value);

        public static ICommand GetItemCommand(BindableObject view) => (ICommand)view.GetValue(ItemCommandProperty);

        public static void SetItemCommand(BindableObject view, ICommand value) => view.SetValue(ItemCommandProperty, value);

        private static void OnAttached(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ListView listView)
            {
                listView.ItemTapped -= OnItemTapped;
                listView.ItemTapped += OnItemTapped;
            }
        }

        private static void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = (ListView)sender;

            if (!(e.Item is SelectableItem item))
                return;

            item.IsSelected = !item.IsSelected;

            if (item.IsSelected && !GetIsMultiSelect(listView))
            {
                foreach (var other in listView.ItemsSource)
                {
                    if (other != item && other is SelectableItem selectable)
                    {
                        selectable.IsSelected = false;
                    }
                }
            }

            var command = GetItemCommand(listView);
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }
}
