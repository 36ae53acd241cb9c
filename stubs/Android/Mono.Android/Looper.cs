// Stand-in for Android.OS.Looper and Android.OS.Handler: a thread's message queue, run by Loop(), with a SynchronizationContext that posts to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
	public sealed class Looper
	{
		[ThreadStatic] private static Looper _current;
		private static readonly object MainGate = new object();
		private static Looper _main;

		private readonly object _gate = new object();
		private readonly SortedList<(long Due, long Seq), Action> _queue = new SortedList<(long, long), Action>();
		private readonly Stopwatch _clock = Stopwatch.StartNew();
		private long _seq;
		private bool _running, _quit;

		private Looper() => Thread = Thread.CurrentThread;

		public static Looper MainLooper => _main;
		public Thread Thread { get; }
		public bool IsCurrentThread => Thread == Thread.CurrentThread;

		public static Looper MyLooper() => _current;

		public static void Prepare()
		{
			if (_current != null)
				throw new InvalidOperationException("Only one Looper may be created per thread");
			_current = new Looper();
		}

		// Android allows one main looper per process; here a new one may follow once the old one has quit (one device after another in tests).
		public static void PrepareMainLooper()
		{
			lock (MainGate)
			{
				if (_main != null && !_main._quit)
					throw new InvalidOperationException("The main Looper has already been prepared.");
				Prepare();
				_main = _current;
			}
		}

		// Runs the messages of this thread's looper until Quit(); an exception thrown by a message ends the loop and reaches the caller, as a crash would.
		public static void Loop()
		{
			var looper = _current ?? throw new InvalidOperationException("No Looper; Looper.Prepare() wasn't called on this thread.");
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(looper));
			try
			{
				while (looper.Next(out var action))
					action();
			}
			finally
			{
				lock (looper._gate)
				{
					looper._running = false;
					Monitor.PulseAll(looper._gate);
				}
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		public void Quit()
		{
			lock (_gate)
			{
				_quit = true;
				_queue.Clear();
				Monitor.PulseAll(_gate);
			}
		}

		// For the device: true when no message runs and none is due now (later, delayed ones may wait).
		public bool IsIdle
		{
			get
			{
				lock (_gate)
					return IdleLocked();
			}
		}

		// For the device: waits until the looper is idle; false when the time ran out first.
		public bool WaitForIdle(TimeSpan timeout)
		{
			var end = _clock.Elapsed + timeout;
			lock (_gate)
			{
				while (!IdleLocked())
				{
					var left = end - _clock.Elapsed;
					if (left <= TimeSpan.Zero)
						return false;
					Monitor.Wait(_gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
				}
				return true;
			}
		}

		private bool IdleLocked() => _quit || (!_running && (_queue.Count == 0 || _queue.Keys[0].Due > _clock.ElapsedMilliseconds));

		internal bool Enqueue(Action action, long delayMillis)
		{
			if (action == null)
				throw new ArgumentNullException(nameof(action));
			lock (_gate)
			{
				if (_quit)
					return false;
				_queue.Add((_clock.ElapsedMilliseconds + Math.Max(0, delayMillis), _seq++), action);
				Monitor.PulseAll(_gate);
				return true;
			}
		}

		private bool Next(out Action action)
		{
			lock (_gate)
			{
				_running = false;
				Monitor.PulseAll(_gate);
				while (!_quit)
				{
					if (_queue.Count > 0)
					{
						var wait = _queue.Keys[0].Due - _clock.ElapsedMilliseconds;
						if (wait <= 0)
						{
							action = _queue.Values[0];
							_queue.RemoveAt(0);
							_running = true;
							return true;
						}
						Monitor.Wait(_gate, TimeSpan.FromMilliseconds(wait));
					}
					else
						Monitor.Wait(_gate);
				}
				action = null;
				return false;
			}
		}

		private sealed class LooperSynchronizationContext : SynchronizationContext
		{
			private readonly Looper _looper;

			public LooperSynchronizationContext(Looper looper) => _looper = looper;

			public override void Post(SendOrPostCallback d, object state) => _looper.Enqueue(() => d(state), 0);

			public override void Send(SendOrPostCallback d, object state)
			{
				if (_looper.IsCurrentThread)
				{
					d(state);
					return;
				}
				Exception error = null;
				using (var done = new ManualResetEventSlim())
				{
					if (!_looper.Enqueue(() => { try { d(state); } catch (Exception ex) { error = ex; } finally { done.Set(); } }, 0))
						throw new InvalidOperationException("The looper has quit.");
					done.Wait();
				}
				if (error != null)
					throw error;
			}

			public override SynchronizationContext CreateCopy() => this;
		}
	}

	public class Handler
	{
		public Handler() : this(Looper.MyLooper() ?? throw new InvalidOperationException("Can't create handler inside thread that has not called Looper.Prepare()"))
		{
		}

		public Handler(Looper looper) => Looper = looper ?? throw new ArgumentNullException(nameof(looper));

		public Looper Looper { get; }

		public bool Post(Action action) => Looper.Enqueue(action, 0);

		public bool PostDelayed(Action action, long delayMillis) => Looper.Enqueue(action, delayMillis);
	}
}
