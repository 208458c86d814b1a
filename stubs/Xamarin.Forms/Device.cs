// Stand-in for Xamarin.Forms' Device, Command and MessagingCenter (Xamarin.Forms.Core). The device is an Android
// phone; there is no UI thread, so work for the main thread runs at once; opened addresses are recorded.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        public static string RuntimePlatform => Android;

        public static TargetIdiom Idiom => TargetIdiom.Phone;

        // What the app asked the platform to open (browser, mail, phone), in order.
        public static IList<Uri> OpenedUris { get; } = new List<Uri>();

        public static void OpenUri(Uri uri)
        {
            lock (OpenedUris)
            {
                OpenedUris.Add(uri);
            }
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                default:
                    return 14;
            }
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action<object> execute) : this(execute, null)
        {
        }

        public Command(Action execute) : this(o => execute(), null)
        {
        }

        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => execute(Cast(o)))
        {
        }

        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute(Cast(o)), o => canExecute(Cast(o)))
        {
        }

        static T Cast(object parameter)
        {
            return parameter == null ? default(T) : (T)TypeConversion.ConvertTo(parameter, typeof(T));
        }
    }

    public static class MessagingCenter
    {
        class Subscription
        {
            public object Subscriber;
            public string Message;
            public Type Sender;
            public Type Args;
            public Action<object, object> Callback;
        }

        static readonly List<Subscription> subscriptions = new List<Subscription>();

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null)
            where TSender : class
        {
            lock (subscriptions)
            {
                subscriptions.Add(new Subscription
                {
                    Subscriber = subscriber,
                    Message = message,
                    Sender = typeof(TSender),
                    Args = typeof(TArgs),
                    Callback = (s, a) =>
                    {
                        if (source == null || source == s)
                        {
                            callback((TSender)s, (TArgs)a);
                        }
                    }
                });
            }
        }

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Message == message && s.Sender == typeof(TSender) && s.Args == typeof(TArgs));
            }
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            Subscription[] matching;
            lock (subscriptions)
            {
                matching = subscriptions.FindAll(s => s.Message == message && s.Sender.IsAssignableFrom(typeof(TSender)) && s.Args == typeof(TArgs)).ToArray();
            }
            foreach (Subscription subscription in matching)
            {
                subscription.Callback(sender, args);
            }
        }
    }
}
