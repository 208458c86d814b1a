/*
 * Logs exceptions to the console; the two static handlers match the signatures of
 * AppDomain.UnhandledException and TaskScheduler.UnobservedTaskException.
 */
using System;
using System.Threading.Tasks;

namespace InspirePhone.Helpers
{
    public class ErrorLogger
    {
        public static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var ex = (Exception)args.ExceptionObject;
            // The inner exception's message is preferred; when it is missing or blank, the outer
            // message is logged.
            string message = ex.InnerException?.Message;
            if (string.IsNullOrWhiteSpace(message))
            {
                message = ex.Message;
            }

            Console.WriteLine(message);
        }

        public static void UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs args)
        {
            Console.WriteLine(args.Exception.Message);
        }
    }
}
