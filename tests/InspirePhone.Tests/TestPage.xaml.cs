using System;
using Xamarin.Forms;

namespace InspirePhone.Tests
{
    public partial class TestPage : ContentPage
    {
        public TestPage()
        {
            InitializeComponent();
        }

        public int Clicks { get; private set; }
        public object RowClicked { get; private set; }
        public Entry NameEntry => nameEntry;
        public Label NameLabel => nameLabel;
        public BoxView InnerBox => innerBox;
        public Label FirstRow => firstRow;
        public ListView RowList => rowList;
        public Button AddButton => addButton;
        public Picker Filter => filter;

        void OnAddClicked(object sender, EventArgs e)
        {
            Clicks++;
        }

        void OnRowClicked(object sender, EventArgs e)
        {
            RowClicked = ((Button)sender).BindingContext;
        }
    }
}
