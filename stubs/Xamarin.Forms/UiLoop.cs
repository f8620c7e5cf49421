// Stand-in for Xamarin.Forms (own code, written from the callers): the UI thread as a single-threaded SynchronizationContext.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Xamarin.Forms
{
	public static class UiLoop
	{
		static readonly object gate = new object();
		static readonly Queue<(SendOrPostCallback Callback, object State)> queue = new Queue<(SendOrPostCallback, object)>();
		static readonly LoopContext context = new LoopContext();
		static Thread thread;
		static bool busy;
		static int operations;
		static Exception error;

		internal static void Start()
		{
			lock (gate)
			{
				if (thread != null)
					return;
				thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
				thread.Start();
			}
		}

		static void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(context);
			while (true)
			{
				(SendOrPostCallback Callback, object State) item;
				lock (gate)
				{
					while (queue.Count == 0)
						Monitor.Wait(gate);
					item = queue.Dequeue();
					busy = true;
				}
				try
				{
					item.Callback(item.State);
				}
				catch (Exception e)
				{
					lock (gate)
						error ??= e;
				}
				lock (gate)
				{
					busy = false;
					Monitor.PulseAll(gate);
				}
			}
		}

		internal static void Post(SendOrPostCallback callback, object state)
		{
			Start();
			lock (gate)
			{
				queue.Enqueue((callback, state));
				Monitor.PulseAll(gate);
			}
		}

		internal static void Post(Action action) => Post(_ => action(), null);

		public static void Run(Action action)
		{
			Run<object>(() => { action(); return null; });
		}

		public static T Run<T>(Func<T> func)
		{
			Start();
			if (Thread.CurrentThread == thread)
				return func();
			T result = default;
			Post(_ => result = func(), null);
			Exception e;
			lock (gate)
			{
				while (queue.Count > 0 || busy || operations > 0)
					Monitor.Wait(gate);
				e = error;
				error = null;
			}
			if (e != null)
				ExceptionDispatchInfo.Capture(e).Throw();
			return result;
		}

		sealed class LoopContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => UiLoop.Post(d, state);

			public override void Send(SendOrPostCallback d, object state)
			{
				if (Thread.CurrentThread == thread)
				{
					d(state);
					return;
				}
				using (var done = new ManualResetEventSlim())
				{
					UiLoop.Post(s => { try { d(s); } finally { done.Set(); } }, state);
					done.Wait();
				}
			}

			/// <summary>
			/// The base SynchronizationContext ignores these calls. Here they are counted, so Run
			/// also waits for async void methods that are still pending.
			/// </summary>
			public override void OperationStarted()
			{
				lock (gate)
					operations++;
			}

			public override void OperationCompleted()
			{
				lock (gate)
				{
					operations--;
					Monitor.PulseAll(gate);
				}
			}

			public override SynchronizationContext CreateCopy() => this;
		}
	}
}
