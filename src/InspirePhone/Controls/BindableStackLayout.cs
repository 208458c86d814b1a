using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace InspirePhone.Controls
{
    /// <summary>
    /// A StackLayout that shows one view per item of ItemsSource, made from ItemDataTemplate.
    /// </summary>
    public class BindableStackLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BindableStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindableStackLayout)bindable).OnItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

        public static readonly BindableProperty ItemDataTemplateProperty = BindableProperty.Create(nameof(ItemDataTemplate), typeof(DataTemplate), typeof(BindableStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindableStackLayout)bindable).PopulateItems());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemDataTemplate
        {
            get => (DataTemplate)GetValue(ItemDataTemplateProperty);
            set => SetValue(ItemDataTemplateProperty, value);
        }

        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= ItemsChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += ItemsChanged;
            }
            PopulateItems();
        }

        private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PopulateItems();
        }

        private void PopulateItems()
        {
            Children.Clear();

            if (ItemsSource == null || ItemDataTemplate == null)
                return;

            foreach (var item in ItemsSource)
            {
                var view = (View)ItemDataTemplate.CreateContent();
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
