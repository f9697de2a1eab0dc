// Stand-in of the Android main thread: one loop thread that runs posted work in order, with a SynchronizationContext for await.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Threading;

namespace Android.Host
{
	public static class Loop
	{
		sealed class Item { public long Due; public long Seq; public Action Action; public object Token; }
		static readonly object gate = new object();
		static readonly List<Item> queue = new List<Item>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static long seq;
		static Thread thread;
		static bool running;
		internal static long LastActivity;

		public static bool IsMainThread => Thread.CurrentThread == thread;
		public static long Now => clock.ElapsedMilliseconds;

		internal static void Start()
		{
			lock (gate)
			{
				if (thread != null) return;
				thread = new Thread(Run) { IsBackground = true, Name = "main" };
			}
			thread.Start();
		}

		/// <summary>Queues work on the main loop, after delayMs milliseconds; a token lets a Handler remove its work.</summary>
		public static void Post(Action action, long delayMs = 0, object token = null)
		{
			lock (gate)
			{
				var item = new Item { Due = Now + System.Math.Max(0, delayMs), Seq = seq++, Action = action, Token = token };
				var i = queue.FindIndex(q => q.Due > item.Due);
				if (i < 0) queue.Add(item); else queue.Insert(i, item);
				Monitor.PulseAll(gate);
			}
		}
		internal static void Remove(object token) { lock (gate) queue.RemoveAll(q => q.Token == token); }

		static void Run()
		{
			SynchronizationContext.SetSynchronizationContext(new MainContext());
			while (true)
			{
				Item next;
				lock (gate)
				{
					while (true)
					{
						if (queue.Count > 0 && queue[0].Due <= Now) { next = queue[0]; queue.RemoveAt(0); running = true; break; }
						var wait = queue.Count > 0 ? (int)System.Math.Min(int.MaxValue, queue[0].Due - Now) : Timeout.Infinite;
						Monitor.Wait(gate, wait);
					}
				}
				try { next.Action(); }
				catch (Exception e) { AppState.Crash(e); }
				finally
				{
					lock (gate) { running = false; LastActivity = Now; Monitor.PulseAll(gate); }
				}
			}
		}

		/// <summary>Runs the function on the main loop and waits for its result (runs in place when already there).</summary>
		public static T Invoke<T>(Func<T> func)
		{
			if (IsMainThread) return func();
			T result = default;
			Exception error = null;
			using var done = new ManualResetEventSlim();
			Post(() => { try { result = func(); } catch (Exception e) { error = e; } finally { done.Set(); } });
			done.Wait();
			if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
			return result;
		}

		/// <summary>True when the loop has nothing due within the horizon, runs nothing, and no background work (tasks, HTTP) is going on.</summary>
		internal static bool IsIdle(long horizonMs)
		{
			lock (gate)
			{
				if (running || (queue.Count > 0 && queue[0].Due <= Now + horizonMs)) return false;
			}
			return Work.Busy == 0 && ThreadPool.PendingWorkItemCount == 0;
		}

		sealed class MainContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => Loop.Post(() => d(state));
			public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });
			public override SynchronizationContext CreateCopy() => this;
		}
	}

	/// <summary>Counts background work in flight: running TPL tasks and outgoing HTTP requests (seen through their event sources).</summary>
	internal sealed class Work : EventListener, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
	{
		static readonly HashSet<int> running = new HashSet<int>();
		static int http;
		internal static int Tasks { get { lock (running) return running.Count; } }
		internal static int Busy => Tasks + Volatile.Read(ref http);
		static Work instance;
		internal static void Watch()
		{
			if (instance != null) return;
			instance = new Work();
			DiagnosticListener.AllListeners.Subscribe(instance);
		}
		protected override void OnEventSourceCreated(EventSource source)
		{
			if (source.Name == "System.Threading.Tasks.TplEventSource") EnableEvents(source, EventLevel.Informational, (EventKeywords)0x42);
		}
		protected override void OnEventWritten(EventWrittenEventArgs e)
		{
			if (e.EventName != "TaskStarted" && e.EventName != "TaskCompleted" || e.Payload == null || e.Payload.Count < 3) return;
			var id = Convert.ToInt32(e.Payload[2]);
			lock (running) { if (e.EventName == "TaskStarted") running.Add(id); else running.Remove(id); }
		}
		public void OnNext(DiagnosticListener listener)
		{
			if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
		}
		public void OnNext(KeyValuePair<string, object> e)
		{
			if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref http);
			else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref http);
		}
		public void OnCompleted() { }
		public void OnError(Exception error) { }
	}
}
