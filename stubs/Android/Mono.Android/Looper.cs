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
		private long _seq, _lastBusy;
		private bool _running, _quit, _idleHandled = true;

		private Looper() => Thread = Thread.CurrentThread;

		public static Looper MainLooper => _main;
		public Thread Thread { get; }
		public MessageQueue Queue { get; } = new MessageQueue();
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

		// For the device: how long the looper has been idle (nothing ran, not even an idle handler); zero while it is busy.
		public TimeSpan IdleTime
		{
			get
			{
				lock (_gate)
					return IdleLocked() ? TimeSpan.FromMilliseconds(_clock.ElapsedMilliseconds - _lastBusy) : TimeSpan.Zero;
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

		// The next due message; when none is due, the idle handlers run once (as on Android, again only after another message).
		private bool Next(out Action action)
		{
			lock (_gate)
			{
				_running = false;
				_lastBusy = _clock.ElapsedMilliseconds;
				Monitor.PulseAll(_gate);
				while (!_quit)
				{
					var wait = _queue.Count > 0 ? _queue.Keys[0].Due - _clock.ElapsedMilliseconds : -1;
					if (_queue.Count > 0 && wait <= 0)
					{
						action = _queue.Values[0];
						_queue.RemoveAt(0);
						_running = true;
						_idleHandled = false;
						return true;
					}
					if (!_idleHandled && Queue.HasIdleHandlers)
					{
						_idleHandled = true;
						_running = true;
						action = Queue.RunIdleHandlers;
						return true;
					}
					if (wait > 0)
						Monitor.Wait(_gate, TimeSpan.FromMilliseconds(wait));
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

	// The looper's queue, here only for its idle handlers: they run when the queue has no due message; one that returns false is removed.
	public sealed class MessageQueue
	{
		private readonly List<IIdleHandler> _idleHandlers = new List<IIdleHandler>();

		public interface IIdleHandler
		{
			bool QueueIdle();
		}

		internal bool HasIdleHandlers
		{
			get
			{
				lock (_idleHandlers)
					return _idleHandlers.Count > 0;
			}
		}

		public void AddIdleHandler(IIdleHandler handler)
		{
			lock (_idleHandlers)
				_idleHandlers.Add(handler);
		}

		internal void RunIdleHandlers()
		{
			IIdleHandler[] handlers;
			lock (_idleHandlers)
				handlers = _idleHandlers.ToArray();
			foreach (var handler in handlers)
				if (!handler.QueueIdle())
					lock (_idleHandlers)
						_idleHandlers.Remove(handler);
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
