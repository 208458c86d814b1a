using System.Collections.Generic;
using InspirePhone.Controls;
using InspirePhone.Models;
using Xamarin.Forms;
using Xunit;

namespace InspirePhone.Tests
{
    public class ControlsTests
    {
        // A tapped row toggles; with IsMultiSelect false, selecting one clears the others; the command gets the row.
        [Theory]
        [InlineData(false, new[] { false, true, false })]
        [InlineData(true, new[] { true, true, false })]
        public void MultiSelectListViewTogglesTappedItems(bool isMultiSelect, bool[] selected)
        {
            var items = new SelectableObservableCollection<string>(new[] { "Work", "Money", "Health" });
            var tapped = new List<SelectableItem>();
            var list = new ListView { ItemsSource = items };
            MultiSelectListView.SetIsMultiSelect(list, isMultiSelect);
            MultiSelectListView.SetItemCommand(list, new Command<SelectableItem>(tapped.Add));

            list.NotifyRowTapped(items[0]);
            list.NotifyRowTapped(items[1]);

            Assert.Equal(selected, new[] { items[0].IsSelected, items[1].IsSelected, items[2].IsSelected });
            Assert.Equal(new SelectableItem[] { items[0], items[1] }, tapped);

            list.NotifyRowTapped(items[1]);
            Assert.False(items[1].IsSelected);
        }

        // A selectable cell's listeners hear which of its views was set.
        [Fact]
        public void SelectableViewCellTellsWhichViewChanged()
        {
            new App();
            var cell = new SelectableViewCell();
            var changed = new List<string>();
            cell.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            cell.SelectedView = new Label();
            cell.DefaultView = new Label();

            Assert.Equal(new[] { nameof(SelectableViewCell.SelectedView), nameof(SelectableViewCell.DefaultView) }, changed);
        }
    }
}
