/*
 * Awaits a task and routes any exception it throws to an optional error handler, with an error
 * type and navigation parameters, instead of letting it escape.
 */
using System;
using System.Threading.Tasks;
using InspirePhone.Interfaces;
using InspirePhone.ViewModels;
using Prism.Navigation;

namespace InspirePhone.Helpers
{
    public static class TaskUtilities
    {
        public static async Task FireSafeAsync(this Task task, IErrorHandler handler = null, INavigationParameters parameters = null, ErrorType errorType = ErrorType.Generic)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                // With no handler, the exception is dropped silently.
                handler?.HandleError(ex, errorType, parameters);
            }
        }

        /// <summary>
        /// Being async void, this is called without awaiting, so the caller cannot tell when the
        /// task ends.
        /// </summary>
        public async static void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null, INavigationParameters parameters = null, ErrorType errorType = ErrorType.Generic)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                handler?.HandleError(ex, errorType, parameters);
            }
        }
    }
}
