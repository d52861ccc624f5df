// Stand-in for Android's main looper (no Android runtime here): one queue, pumped on the thread that calls the
// host API, with a SynchronizationContext installed while pumping so that `async void` handlers resume on it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Android.Host
{
    public static partial class Phone
    {
        static readonly Queue<Action> queue = new();
        static readonly AutoResetEvent signal = new(false);
        static readonly UiContext context = new();
        static int pendingOps, stuckOps, uiThread = -1;

        // What escaped app code on the UI loop (a crash on a phone), in order.
        public static List<string> Exceptions { get; } = new();

        internal static bool OnUiThread => Environment.CurrentManagedThreadId == uiThread;
        internal static SynchronizationContext MainContext => context;

        public static void Post(Action action)
        {
            lock (queue)
            {
                queue.Enqueue(action);
            }
            signal.Set();
        }

        internal static void RunOnUiThread(Action action)
        {
            if (OnUiThread)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        static Action Next()
        {
            lock (queue)
            {
                return queue.Count > 0 ? queue.Dequeue() : null;
            }
        }

        static void Guard(Action a)
        {
            // Android's looper ends the app when a posted action throws; here the exception is
            // recorded and pumping goes on with the next action.
            try
            {
                a();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            lock (Log)
            {
                Exceptions.Add(e.ToString());
                Log.Add($"EXCEPTION {e.GetType().FullName}: {e.Message}");
            }
        }

        // Runs a with this thread as the UI thread, then pumps until the app is idle.
        static void OnLoop(Action a)
        {
            var old = SynchronizationContext.Current;
            var oldUi = uiThread;
            uiThread = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                a();
                RunUntilIdle();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
                uiThread = oldUi;
            }
        }

        static void Do(Action a) => OnLoop(() => Post(a));

        static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int free, out _);
            return max - free;
        }

        // Idle: nothing queued, no `async void` work outstanding, and no thread-pool work that may still post
        // (a RestSharp callback, Task.Run); gives up after 15 s and notes it in the log.
        static void RunUntilIdle()
        {
            var deadline = DateTime.UtcNow.AddSeconds(15);
            int busy = BusyWorkers();
            while (true)
            {
                if (Next() is Action a)
                {
                    Guard(a);
                    continue;
                }
                if (DateTime.UtcNow > deadline)
                {
                    stuckOps = Volatile.Read(ref pendingOps);
                    lock (Log)
                    {
                        Log.Add($"TIMEOUT: the UI loop did not become idle in 15 s ({stuckOps} async operations outstanding)");
                    }
                    return;
                }
                long done = ThreadPool.CompletedWorkItemCount;
                bool waiting = Volatile.Read(ref pendingOps) > stuckOps;
                if (signal.WaitOne(waiting ? 100 : 30) || waiting)
                {
                    continue;
                }
                if (ThreadPool.PendingWorkItemCount == 0 && ThreadPool.CompletedWorkItemCount == done && BusyWorkers() <= busy)
                {
                    lock (queue)
                    {
                        if (queue.Count == 0)
                        {
                            return;
                        }
                    }
                }
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (OnUiThread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                Phone.Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            public override void OperationStarted() => Interlocked.Increment(ref pendingOps);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref pendingOps);
                signal.Set();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
