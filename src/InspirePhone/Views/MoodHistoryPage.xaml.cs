namespace InspirePhone.Views
{
    /// <summary>
    /// Page to show patient's mood history.
    /// </summary>
    public partial class MoodHistoryPage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MoodHistoryPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Annotation axis cannot predownload label infromation hence it is done
        /// after control is loaded. Note: Telerik chart does not support 
        /// XAML support for annotation axis
        /// </summary>
        private void Chart_OnNativeControlLoaded(object sender, System.EventArgs e)
        {
            // The axis range comes from the level labels' text, so they must hold whole numbers by
            // now; other text throws a FormatException, and null text gives zero.
            chart.VerticalAxis = new Telerik.XamarinForms.Chart.NumericalAxis
            {
                Maximum = System.Convert.ToInt32(highLevelValue.Text),
                Minimum = System.Convert.ToInt32(lowLevelValue.Text),
                ShowLabels = true
            };
        }
    }
}
