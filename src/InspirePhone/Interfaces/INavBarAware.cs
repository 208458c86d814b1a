/*
 * Exposes whether a back button shows and the command it runs.
 */
using Prism.Navigation;
using System.Windows.Input;

namespace InspirePhone.Interfaces
{
	public interface INavBarAware
    {
		bool ShowBackButton { get; }
		ICommand NavigateBackCommand { get; }
	}
}
