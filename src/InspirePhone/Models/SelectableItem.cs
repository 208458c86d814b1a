/*
 * Wraps arbitrary data with a selection flag so lists can bind to both. SelectableItem stores both
 * as two-way bindable properties, SelectableItem<T> adds typed access to the same Data slot, and
 * SelectableObservableCollection<T> wraps each element it is given as an unselected item and
 * reports which items are selected.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace InspirePhone.Models
{
    public class SelectableItem : BindableObject
    {
        #region Properties

        /// <summary>
        /// The default is null (default(string)), so an item built with the parameterless
        /// constructor has no data.
        /// </summary>
        public static readonly BindableProperty DataProperty = BindableProperty.Create("Data", typeof(object), typeof(SelectableItem), default(string), BindingMode.TwoWay);

        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create("IsSelected", typeof(bool), typeof(SelectableItem), false, BindingMode.TwoWay);


        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        #endregion Properties

        #region Constructors

        public SelectableItem() { }

        public SelectableItem(object data)
        {
            Data = data;
            IsSelected = false;
        }

        public SelectableItem(object data, bool isSelected)
        {
            Data = data;
            IsSelected = isSelected;
        }

        #endregion Constructors
    }

    public class SelectableItem<T> : SelectableItem
    {
        public SelectableItem(T data)
            : base(data)
        {
        }

        public SelectableItem(T data, bool isSelected)
            : base(data, isSelected)
        {
        }

        /// <summary>
        /// Hides the base Data with a typed view of the same bindable value; a value of another
        /// type set through the base property makes this getter throw on the cast.
        /// </summary>
        new public T Data
        {
            get { return (T)base.Data; }
            set { base.Data = value; }
        }
    }

    public class SelectableObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<SelectableItem<T>>
    {
        public SelectableObservableCollection(IEnumerable<T> collection)
            : base(collection.Select(c => new SelectableItem<T>(c)))
        {
        }

        public SelectableObservableCollection()
            : base(new List<SelectableItem<T>>())
        {
        }

        public IEnumerable<SelectableItem<T>> SelectedItems
        {
            // The filter is re-run on each enumeration, so it reflects selections made after the
            // property was read.
            get { return this.Where(i => i.IsSelected); }
        }

        new public void Add(T item, bool isSelected=false)
        {
            base.Add(new SelectableItem<T>(item, isSelected));
        }
    }
}
