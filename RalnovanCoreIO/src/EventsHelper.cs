using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Raises events off the caller's thread. One worker thread calls the subscribers in the order
    /// the events were raised, so a window's moves reach a model in sequence.
    /// </summary>
    public static class EventsHelper
    {
        private static readonly Queue<ThreadStart> _pending = new Queue<ThreadStart>();
        private static Thread _worker;

        public static void FireAsync<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            if (null == handler)
            {
                return;
            }
            lock (_pending)
            {
                foreach (EventHandler<T> subscriber in handler.GetInvocationList())
                {
                    EventHandler<T> target = subscriber;
                    _pending.Enqueue(delegate { target(sender, args); });
                }
                if (null == _worker)
                {
                    _worker = new Thread(Run);
                    _worker.IsBackground = true;
                    _worker.Name = "EventsHelper";
                    _worker.Start();
                }
                Monitor.Pulse(_pending);
            }
        }

        private static void Run()
        {
            while (true)
            {
                ThreadStart call;
                lock (_pending)
                {
                    while (_pending.Count == 0)
                    {
                        Monitor.Wait(_pending);
                    }
                    call = _pending.Dequeue();
                }
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    // A failing subscriber must not stop the events that follow.
                    Trace.WriteLine(e);
                }
            }
        }
    }
}
