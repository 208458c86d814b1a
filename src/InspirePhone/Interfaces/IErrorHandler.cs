using InspirePhone.ViewModels;

using Prism.Navigation;

using System;
using System.Threading.Tasks;

namespace InspirePhone.Interfaces
{
    /// <summary>
    /// Interface for generic, common exception handler
    /// </summary>
    public interface IErrorHandler
    {
        /// <summary>
        /// Returns a Task, so callers should await it before carrying on.
        /// </summary>
        Task HandleError(Exception ex, ErrorType errorType, INavigationParameters parameters);
    }
}
