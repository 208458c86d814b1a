/*
 * A Xamarin.Forms list cell built from compiled XAML; when a stack layout inside it is shown or
 * hidden, the cell's height is recalculated on iOS only.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using InspirePhone.Controls;

namespace InspirePhone.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarReminderCard : ViewCell
    {
        public CalendarReminderCard()
        {

            InitializeComponent();

        }

        void BindableStackLayout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if(e.PropertyName == "IsVisible")
            {
                if(Device.RuntimePlatform == Device.iOS)
                {
                    // ForceUpdateSize makes the containing list re-measure this cell, so its row
                    // height follows the content that appeared or disappeared.
                    ForceUpdateSize();
                }
            }

        }
    }
}
