/*
 * A Xamarin.Forms cell whose content is built from its XAML markup.
 */
namespace InspirePhone.ViewCells {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class CompletedCard : Xamarin.Forms.ViewCell {
        
        public CompletedCard() {
            // Without this call the cell shows none of its XAML content.
            this.InitializeComponent();
        }
    }
}
