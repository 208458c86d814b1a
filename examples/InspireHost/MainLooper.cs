using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;

namespace InspireHost
{
    // The app's main (UI) thread: what the app posts to it (the rest of each await begun on it) runs here, one at a
    // time, while the host pumps it; the async void methods begun here (the app's handlers) are counted until they end.
    sealed class MainLooper : SynchronizationContext
    {
        const int QuietMilliseconds = 150;
        static readonly TimeSpan StuckAfter = TimeSpan.FromSeconds(10);

        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread = Thread.CurrentThread;
        readonly TextWriter output;
        int running;

        public MainLooper(TextWriter output)
        {
            this.output = output;
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public override void OperationStarted() => Interlocked.Increment(ref running);
        public override void OperationCompleted() => Interlocked.Decrement(ref running);
        public override SynchronizationContext CreateCopy() => this;

        // Runs the action, then the work it leaves, until the app is idle: nothing posted for a moment and no handler
        // still running, unless the handlers wait on the person (an alert) or nothing has come for a long while.
        // True when the action left work that ran.
        public bool Run(Action action, Func<bool> waitingForPerson)
        {
            Execute(_ => action(), null);
            DateTime lastWork = DateTime.UtcNow;
            bool worked = false;
            while (true)
            {
                if (queue.TryTake(out var work, QuietMilliseconds))
                {
                    Execute(work.Callback, work.State);
                    lastWork = DateTime.UtcNow;
                    worked = true;
                }
                else if (Volatile.Read(ref running) <= 0 || waitingForPerson() || DateTime.UtcNow - lastWork > StuckAfter)
                {
                    return worked;
                }
            }
        }

        // An exception the app leaves unhandled is shown, and the app goes on.
        void Execute(SendOrPostCallback callback, object state)
        {
            try
            {
                callback(state);
            }
            catch (Exception e)
            {
                output.WriteLine("!! unhandled: " + string.Join(Environment.NewLine, e.ToString().Split('\n').Take(8)));
            }
        }
    }
}
