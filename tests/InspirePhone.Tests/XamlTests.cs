using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xunit;

namespace InspirePhone.Tests
{
    public class TestViewModel : INotifyPropertyChanged
    {
        string name;
        int count;
        object selectedFilter;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title => "Test";
        public ObservableCollection<string> Rows { get; } = new ObservableCollection<string>();
        public ObservableCollection<KeyValuePair<int, string>> Filters { get; } = new ObservableCollection<KeyValuePair<int, string>>();
        public Command AddCommand { get; }

        public TestViewModel()
        {
            AddCommand = new Command(() => Count++, () => Count < 3);
        }

        public string Name
        {
            get => name;
            set { name = value; Raise(); }
        }

        public int Count
        {
            get => count;
            set { count = value; Raise(); AddCommand.ChangeCanExecute(); }
        }

        public object SelectedFilter
        {
            get => selectedFilter;
            set { selectedFilter = value; Raise(); }
        }

        void Raise([CallerMemberName] string property = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }

    public class AboveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (int)value > int.Parse((string)parameter);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class RowSelector : DataTemplateSelector
    {
        public DataTemplate Header { get; set; }
        public DataTemplate Item { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) => ((string)item).StartsWith("#") ? Header : Item;
    }

    public class XamlTests
    {
        readonly TestViewModel viewModel = new TestViewModel();
        readonly TestPage page;

        public XamlTests()
        {
            new Application().Resources["AppColor"] = Color.Blue;
            page = new TestPage { BindingContext = viewModel };
        }

        [Fact]
        public void PageBindsViewModelPropertyBothWays()
        {
            viewModel.Name = "Ann";
            Assert.Equal("Ann", page.NameEntry.Text);
            Assert.Equal("Hello Ann", page.NameLabel.Text);

            page.NameEntry.Text = "Bob";
            Assert.Equal("Bob", viewModel.Name);
            Assert.Equal("Hello Bob", page.NameLabel.Text);
            Assert.Equal("Test", page.Title);
        }

        [Fact]
        public void StaticResourceIsFoundUpTheTreeThenInApplication()
        {
            Assert.Equal(Color.Green, page.InnerBox.Color);
            Assert.Equal(Color.Blue, page.NameLabel.TextColor);
            Assert.Equal(FontAttributes.Bold, page.NameLabel.FontAttributes);
            Assert.Equal(1, Grid.GetRow(page.InnerBox));
        }

        [Fact]
        public void ConverterGetsItsParameter()
        {
            viewModel.Count = 2;
            Assert.False(page.InnerBox.IsVisible);
            viewModel.Count = 3;
            Assert.True(page.InnerBox.IsVisible);
        }

        [Fact]
        public void TemplateSelectorMakesEachRowFromItsTemplate()
        {
            viewModel.Rows.Add("#Group");
            viewModel.Rows.Add("Walk");
            Cell header = page.RowList.TemplatedItems[0];
            var label = (Label)((ViewCell)header).View;
            Assert.Equal("#Group", label.Text);
            Assert.Equal(Color.FromHex("#2499CE"), label.TextColor);
            Assert.Same(label, header.FindByName("headerLabel"));

            viewModel.Rows.Add("Run");
            Assert.Same(header, page.RowList.TemplatedItems[0]);
            var run = (Button)((ViewCell)page.RowList.TemplatedItems[2]).View;
            run.SendClicked();
            Assert.Equal("Run", page.RowClicked);

            viewModel.Rows[0] = "#Other";
            Assert.Equal("#Other", page.FirstRow.Text);
        }

        [Fact]
        public void PickerShowsItemsByDisplayBindingAndSelectsBothWays()
        {
            viewModel.Filters.Add(new KeyValuePair<int, string>(1, "All"));
            viewModel.Filters.Add(new KeyValuePair<int, string>(2, "Mine"));
            Assert.Equal(new[] { "All", "Mine" }, page.Filter.Items);

            page.Filter.SelectedIndex = 1;
            Assert.Equal(viewModel.Filters[1], viewModel.SelectedFilter);
            viewModel.SelectedFilter = viewModel.Filters[0];
            Assert.Equal(0, page.Filter.SelectedIndex);
        }

        [Fact]
        public void ButtonRunsCommandAndHandlerWhileCommandCanExecute()
        {
            viewModel.Count = 2;
            page.AddButton.SendClicked();
            Assert.Equal(3, viewModel.Count);
            Assert.Equal(1, page.Clicks);

            Assert.False(page.AddButton.IsEnabled);
            page.AddButton.SendClicked();
            Assert.Equal(3, viewModel.Count);
            Assert.Equal(1, page.Clicks);
        }
    }
}
