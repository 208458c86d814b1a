using System.ComponentModel;
using System.Linq;
using InspirePhone.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyMessagePage : ContentPage
    {
        public SurveyMessagePage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is SurveyMessageViewModel viewModel)
            {
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SurveyMessageViewModel.MessageIsVisible))
            {
                var message = ((SurveyMessageViewModel)sender).MessageIsVisible;

                foreach (var view in Messages.Children)
                {
                    view.IsVisible = view.StyleId.Split(' ').Contains(message);
                }
            }
        }
    }
}
