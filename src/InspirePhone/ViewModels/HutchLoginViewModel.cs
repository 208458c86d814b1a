/*
 * Defines an empty bindable view model with no state or behavior.
 */
using Prism.Mvvm;

namespace InspirePhone.ViewModels
{
    public class HutchLoginViewModel : BindableBase
    {
        public HutchLoginViewModel()
        {
        }
    }
}
