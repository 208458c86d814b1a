// Stand-in for Xamarin.Forms' cells, ListView and data templates (Xamarin.Forms.Core): templates (and template
// selectors) make a list's cells on demand, one per item, bound to the item; taps select the item and raise events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class DataTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Type type) : this(() => Activator.CreateInstance(type))
        {
        }

        public DataTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate;
        }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (this is DataTemplateSelector)
            {
                throw new InvalidOperationException("Cannot call CreateContent directly on a DataTemplateSelector");
            }
            return LoadTemplate();
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            DataTemplate template = OnSelectTemplate(item, container);
            if (template is DataTemplateSelector)
            {
                throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            }
            return template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public abstract class Cell : Element
    {
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);

        public double Height { get; set; } = -1;
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }

        // Asks the list to measure the cell again: nothing is measured here.
        public void ForceUpdateSize()
        {
        }
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        View view;

        public View View
        {
            get => view;
            set
            {
                ReplaceLogicalChild(view, value);
                view = value;
            }
        }
    }

    public enum SeparatorVisibility
    {
        Default,
        None
    }

    public enum ListViewSelectionMode
    {
        None,
        Single
    }

    public enum ListViewCachingStrategy
    {
        RetainElement,
        RecycleElement,
        RecycleElementAndDataTemplate
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item, int itemIndex)
        {
            Group = group;
            Item = item;
            ItemIndex = itemIndex;
        }

        public object Group { get; }
        public object Item { get; }
        public int ItemIndex { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex)
        {
            SelectedItem = selectedItem;
            SelectedItemIndex = selectedItemIndex;
        }

        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).cells.Clear());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
            propertyChanged: (b, o, n) => ((ListView)b).ItemSelected?.Invoke(b, new SelectedItemChangedEventArgs(n, ((ListView)b).IndexOf(n))));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Create(nameof(SeparatorVisibility), typeof(SeparatorVisibility), typeof(ListView), SeparatorVisibility.Default);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create("SeparatorColor", typeof(Color), typeof(ListView), Color.Default);
        public static readonly BindableProperty IsGroupingEnabledProperty = BindableProperty.Create(nameof(IsGroupingEnabled), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(ListView));
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((Element)b).ReplaceLogicalChild(o, n));
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((Element)b).ReplaceLogicalChild(o, n));

        readonly Dictionary<object, Cell> cells = new Dictionary<object, Cell>(ReferenceEqualityComparer.Instance);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public bool IsGroupingEnabled { get => (bool)GetValue(IsGroupingEnabledProperty); set => SetValue(IsGroupingEnabledProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public ListViewCachingStrategy CachingStrategy { get; set; }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        // The item the list was last asked to scroll to.
        public object ScrolledTo { get; private set; }

        public void ScrollTo(object item, ScrollToPosition position, bool animated)
        {
            ScrolledTo = item;
        }

        // The rows as the list shows them: for each group its header then its items, each cell made from the
        // template on first use and bound to its item.
        public IReadOnlyList<Cell> TemplatedItems
        {
            get
            {
                var rows = new List<Cell>();
                foreach (object item in ItemsSource ?? new object[0])
                {
                    if (IsGroupingEnabled)
                    {
                        if (GroupHeaderTemplate != null)
                        {
                            rows.Add(CellFor(item, GroupHeaderTemplate));
                        }
                        foreach (object child in (IEnumerable)item)
                        {
                            rows.Add(CellFor(child, ItemTemplate));
                        }
                    }
                    else
                    {
                        rows.Add(CellFor(item, ItemTemplate));
                    }
                }
                return rows;
            }
        }

        Cell CellFor(object item, DataTemplate template)
        {
            Cell cell = null;
            if (item == null || !cells.TryGetValue(item, out cell))
            {
                cell = template == null ? new ViewCell { View = new Label { Text = item?.ToString() } } : (Cell)template.CreateContent(item, this);
                cell.BindingContext = item;
                cell.Parent = this;
                if (item != null)
                {
                    cells[item] = cell;
                }
            }
            return cell;
        }

        int IndexOf(object item)
        {
            int index = 0;
            foreach (object each in ItemsSource ?? new object[0])
            {
                if (Equals(each, item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= ItemsChanged;
            }
            if (newSource is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += ItemsChanged;
            }
            cells.Clear();
        }

        void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (object item in e.OldItems ?? new object[0])
            {
                cells.Remove(item);
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                cells.Clear();
            }
        }

        // A row tapped on screen: the item is selected (unless selection is off), then ItemTapped is raised.
        public void NotifyRowTapped(object item)
        {
            if (SelectionMode != ListViewSelectionMode.None)
            {
                SetValueFromRenderer(SelectedItemProperty, item);
            }
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, IndexOf(item)));
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public static class DataTemplateExtensions
    {
        public static DataTemplate SelectDataTemplate(this DataTemplate self, object item, BindableObject container)
        {
            return self is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : self;
        }

        public static object CreateContent(this DataTemplate self, object item, BindableObject container)
        {
            return self.SelectDataTemplate(item, container).CreateContent();
        }
    }
}
