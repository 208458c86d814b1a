/*
 * Tab bar state and actions: a settable drawer flag, a read-only selected Tab, and four commands
 * for adding items or opening the calendar.
 */
using static InspirePhone.Controls.TabBar;

using System.Windows.Input;

namespace InspirePhone.Interfaces
{
    public interface ITabBarAware
    {
        bool SideDrawerOpen { get; set; }
        Tab SelectedTab { get; }

        ICommand AppointmentAddCommand { get; }
        ICommand MoodAddCommand { get; }
        ICommand TestAddCommand { get; }
        ICommand GotoCalendarCommand { get; }
    }
}
