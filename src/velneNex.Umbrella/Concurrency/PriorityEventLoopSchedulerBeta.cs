using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Reactive.Disposables;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Subjects;
using velneNex.Umbrella.Diagnostics.Eventing;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// Beta implementation of a scheduler that has a continuously running thread. This scheduler also 
	/// supports multiple priorities. Changes in RX1.0 killed the Now sample because it was not platform 
	/// independent (a problem because Beta was meant to be platform independent), so that is disabled.
	/// It no longer supports XAML Silverlight SynchronizationContexts because a Crst is required
	/// in the underlying Scheduler.
	/// </summary>
	public abstract class PriorityEventLoopSchedulerBeta : IPriorityEventLoopScheduler
	{
		public static class TraceProvider
		{
			public const int PriorityScheduler_Schedule = 1;
			public const int PriorityScheduler_ScheduleTimer = 2;
			public const int PriorityScheduler_InvokeStart = 3;
			public const int PriorityScheduler_InvokeStop = 4;
			public const int PriorityScheduler_YieldStart = 5;
			public const int PriorityScheduler_YieldStop = 6;
			public const int PriorityScheduler_Exception = 7;

			public static readonly Guid Id = Guid.Parse("{70156598-D4A2-433F-8B82-4A3CC450F262}");
		}

		private static readonly IEventProvider _trace = Tracing.Get(TraceProvider.Id);

		/// <summary>
		/// Work scheduled without a priority sorts after every explicit priority, since lower
		/// values dequeue first.
		/// </summary>
		private const int DefaultPriority = int.MaxValue;
		private const int _yieldCount = 10000;

		private readonly object _gate = new object();

		private readonly PriorityQueue<ScheduledItem> _queue;
		private readonly Subject<Exception> _unhandleException = new Subject<Exception>();
		private LinkedItem _head;
		private bool _disposed;
		
		/// <summary>
		/// Removing unused code in producation.
		/// </summary>
		private bool _isFalseForAOT = false;

		/// <summary>
		/// Called when the thread yields
		/// </summary>
		protected abstract void Yield();

		/// <summary>
		/// Called when the thread is exiting
		/// </summary>
		protected abstract void CleanupThread();

		/// <summary>
		/// Called to determine if there is a thread running
		/// </summary>
		protected abstract void EnsureThread();

		/// <summary>
		/// Called to wake up the scheduler so it will check to see if more work is needed.
		/// </summary>
		protected abstract void WakeUp();

		/// <summary>
		/// Called to build a timer that is capable of running on this scheduler
		/// </summary>
		/// <param name="dueTime">When the timer should fire</param>
		/// <param name="action">The action to call when the timer fires</param>
		/// <returns>The disposable of the timer</returns>
		protected abstract IDisposable BuildTimer(TimeSpan dueTime, Action action);

		/// <summary>
		/// Constructs the base class. You will add a thread to actually do work in the derived class.
		/// </summary>
		protected PriorityEventLoopSchedulerBeta()
		{
			if (_isFalseForAOT)
			{
				typeof(ScheduledItem<int>).ToString();
				typeof(ScheduledItem<long>).ToString();
			}

			// 1024 is the starting heap size and also the floor below which the heap never
			// shrinks.
			_queue = new PriorityQueue<ScheduledItem>(1024);

			// By default the runner yields and then waits for work instead of exiting when the
			// queue empties.
			ExitIfEmpty = false;
			RunnerYieldingEnabled = true;
		}

		/// <summary>
		/// Implement the Runner method to make a scheduler that actually schedules on a thread 
		/// or threads.
		/// </summary>
		/// <param name="semaphore">
		/// Signal this semaphore whenever new work comes in and a new thread is needed to do this work.
		/// </param>
		protected void Run(SemaphoreSlim semaphore)
		{
			var ctx = new SchedulerSynchronizationContext(this);

			var fromYield = 0;
			for (; ; )
			{
				int count;
				lock (_gate)
				{
					count = _queue.Count;
				}

				if (_head == null && count == 0)
				{
					if (ExitIfEmpty)
					{
						CleanupThread();
						break;
					}
					else
					{
						// With _yieldCount 10000, fromYield values 0 through 10000 pass, so an
						// empty queue is yielded 10001 times before the runner blocks on the
						// semaphore.
						if (RunnerYieldingEnabled && fromYield++ <= _yieldCount)
						{
							Yield();
							continue;
						}
						else
						{
							fromYield = 0;
						}

						using (_trace.WriteEventActivity(TraceProvider.PriorityScheduler_YieldStart, TraceProvider.PriorityScheduler_YieldStop))
						{
							// Trace expects that the thread will be sleeping in "Wait," just before it gets 
							// scheduled back in, so the lifespan of the thread in the chart is actually period 
							// with no work being done.

							semaphore.Wait();
						}
					}
				}

				FillQueue();

				ScheduledItem item;
				lock (_gate)
				{
					// Disposal is checked under the same lock that Dispose sets it in, so after
					// Dispose no further item is dequeued or run.
					if (_disposed)
					{
						break;
					}

					// Reached when woken with nothing queued, for example by Dispose or WakeUp;
					// the loop goes around again rather than dequeuing from an empty heap.
					if (_queue.Count == 0)
					{
						if (ExitIfEmpty)
						{
							CleanupThread();
							break;
						}
						else
						{
							continue;
						}
					}
					item = _queue.Dequeue();
				}

				// Any dequeued item restarts the yield budget, so the runner spins again before it
				// sleeps.
				fromYield = 0;
				// Cancelled items are still dequeued, just not invoked.
				var wasCancelled = item.IsCancelled;

				try
				{
					if (!wasCancelled)
					{
						// Each item runs with ctx as the current synchronization context, so code
						// inside the action sees this scheduler's context.
						if (SynchronizationContext.Current != ctx)
						{
							SynchronizationContext.SetSynchronizationContext(ctx);
						}

						using (_trace.WriteEventActivity(TraceProvider.PriorityScheduler_InvokeStart, TraceProvider.PriorityScheduler_InvokeStop, item.SourceActivity))
						{
							item.Invoke();
						}

						if (SynchronizationContext.Current != ctx)
						{
							this.Log().Warn("SynchronizationContext was not restored properly.");
						}
					}
				}
				catch (Exception e)
				{
					if (_trace.IsEnabled)
					{
						_trace.WriteEvent(TraceProvider.PriorityScheduler_Exception, e.ToString());
					}

					try
					{
						// A throwing subscriber is ignored so the runner thread survives.
						_unhandleException.OnNext(e);
					}
					catch
					{}
				}
			}
		}

		/// <summary>
		/// Pulls all the work items from the lock-free queue and puts them in the lock queue
		/// </summary>
		private void FillQueue()
		{
			// Get all the items from the head
			var head = Interlocked.Exchange(ref _head, null);

			if (head != null)
			{
				// The items are added at the head, which also reverses the order. Reverse back.
				// because FIFO is supported in the same way it is in the TaskPoolScheduler
				lock (_gate)
				{
					var items = new Stack<ScheduledItem>();
					while (head != null)
					{
						items.Push(head.Item);

						head = head.Previous;
					}

					while (items.Count > 0)
					{
						_queue.Enqueue(items.Pop());
					}
				}
			}
		}

		private class LinkedItem
		{
			public LinkedItem(ScheduledItem item, LinkedItem previous)
			{
				Item = item;
				Previous = previous;
			}

			public LinkedItem Previous { get; private set; }
			public ScheduledItem Item { get; private set; }
		}

		/// <summary>
		/// You can use a priority scheduler (lame name inherited from Beta code base) for any 
		/// scheduler. It is not limited to asychronous work.
		/// <see cref="PriorityEventLoopSchedulerBeta"/>
		/// <example>
		/// var scheduler = new NewThreadScheduler();
		/// var priorityScheduler = scheduler.CreatePriorityScheduler(10);
		/// </example>
		/// </summary>
		/// <param name="priority">The priority</param>
		/// <returns>A priority scheduler that will function on the same thread(s) as the underlying scheduler</returns>
		public IScheduler2 CreatePriorityScheduler(int priority)
		{
			// Every wrapper feeds the same queue and thread; only the priority attached to its
			// items differs.
			return new PriorityScheduler(this, priority);
		}

		/// <summary>
		/// Detect unhandled exceptions in scheduled actions
		/// </summary>
		public IObservable<Exception> UnhandleExceptions { get { return _unhandleException; } }

		/// <summary>
		/// The number of threads that are being run on. You can make a scheduler look up and return 0 here, but then 
		/// the implementation is arguably semantically different.
		/// </summary>
		public virtual ushort NumberOfThreads { get { return 1; } }

		#region IPriorityScheduler Members

		#region Generic methods

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action, int priority)
		{
			return Schedule(this, s => action(s, state), priority);
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action, int priority)
		{
			return Schedule(this, dueTime, s => action(s, state), priority);
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action, int priority)
		{
			// Subtracting DateTimeOffsets compares instants, so a local-time dueTime against the
			// UTC Now still gives the right delay.
			return Schedule(this, dueTime - Now, s => action(s, state), priority);
		}

		#endregion

		public IDisposable Schedule(IScheduler source, Func<IScheduler, IDisposable> action, int priority)
		{
			EventActivity sourceActivity = null;
			if (_trace.IsEnabled)
			{
				sourceActivity = _trace.WriteEventActivity(TraceProvider.PriorityScheduler_Schedule, EventOpcode.Send);
			}

			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			#region Get the stack just from schedule

			string stack = null;

			#endregion

			var item = new ScheduledItem(source, action, priority, stack, sourceActivity);
			LinkedItem oldHead, newHead;
			// Lock-free push onto the newest-first list; if another producer changed _head between
			// the read and the exchange, the loop rebuilds the node and retries.
			do
			{
				oldHead = _head;
				newHead = new LinkedItem(item, oldHead);
			} while (Interlocked.CompareExchange(ref _head, newHead, oldHead) != oldHead);

			// The item is already visible in _head here, so a runner that is started or woken will
			// find it.
			EnsureThread();

			WakeUp();

			// It is faster to check the disposed boolean after we put it on the queue under the 
			// assumption that most of the time this will be in the cache already. Also, disposing
			// is unlikely at this point in the call. However, it is possible that the disposed
			// value was set before we put it in the queue. If this is the case we need to 
			// semantically return the same result. 
			if (_disposed)
			{
				return Disposable.Empty;
			}

			return item.Disposable;
		}

		public IDisposable Schedule(IScheduler source, TimeSpan dueTime, Func<IScheduler, IDisposable> action, int priority)
		{
			if (_trace.IsEnabled)
			{
				// This trace event is correlated with Schedule(IScheduler, Func<IScheduler, IDisposable>, int)
				_trace.WriteEvent(TraceProvider.PriorityScheduler_ScheduleTimer, EventOpcode.Send);
			}

			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			// A negative due time normalizes to zero, so past due work is queued immediately
			// instead of through a timer.
			dueTime = Scheduler.Normalize(dueTime);
			if (dueTime == TimeSpan.Zero)
			{
				return Schedule(source, action, priority);
			}

			// The timer is built from inside a scheduled item, so it is created on the loop
			// thread.
			return Schedule(source, innerSource =>
			{
				/*
				 * The timer needs to be on the correct thread. If it isn't then the context will be wrong
				 */
				var compositeDisposable = new SerialDisposable();
				compositeDisposable.Disposable = BuildTimer(
					dueTime,
					// The SerialDisposable protects thread rae conditions with the timer if you are not on the right thread
					() =>
					{
						try
						{
							/*
							 * If the work is done or we failed to make it to the correct thread the work will already be
							 * done and inner Disposable will already be disposed. In this situation, there is no reason
							 * to call schedule again. It may cause confusion with the tracing anayzer.
							 * 
							 * If on the correct thread, there may be a race condition with the disposable if the work 
							 * is scheduled for several days in the future. In this case, inner disposable can't be null
							 * because it was just scheduled.
							 */
							if (!compositeDisposable.IsDisposed)
							{
								compositeDisposable.Disposable = Schedule(innerSource, action, priority);
							}
						}
						catch (Exception)
						{ 
							// ignoring exceptions from race conditions in an attempt to schedule work in the instant work is done
							// or when work is done and work queue (this) is disposed.
						}
					});

				return compositeDisposable;
			}, priority);
		}

		public IDisposable Schedule(IScheduler source, DateTimeOffset dueTime, Func<IScheduler, IDisposable> action, int priority)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			return Schedule(source, dueTime - Now, action, priority);
		}

		#endregion

		#region IScheduler Members
		
		public DateTimeOffset Now
		{
			get
			{
				return DateTimeOffset.UtcNow;
			}
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return this.Schedule(state, dueTime, action, DefaultPriority);
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return this.Schedule(state, dueTime, action, DefaultPriority);
		}

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			return this.Schedule(state, action, DefaultPriority);
		}

		public IDisposable Schedule(Func<IScheduler, IDisposable> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			return Schedule(this, action, DefaultPriority);
		}

		public IDisposable Schedule(TimeSpan dueTime, Func<IScheduler, IDisposable> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			return Schedule(this, dueTime, action, DefaultPriority);
		}

		public IDisposable Schedule(DateTimeOffset dueTime, Func<IScheduler, IDisposable> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			return Schedule(this, dueTime, action, DefaultPriority);
		}

		#endregion

		/// <summary>
		/// Get or set if this scheduler should auto exit when their are no more jobs to schedule.
		/// </summary>
		public bool ExitIfEmpty
		{
			get;
			set;
		}

		/// <summary>
		/// The name of this scheduler. Provided to help with debugging. If the scheduler is 
		/// setup to use more than one thread you will likely be forced to put the thread ID into the name
		/// </summary>
		public string Name { get; protected set; }

		/// <summary>
		/// If the thread should yield on empty schedulers. This effectively determines if this scheduler 
		/// will run one area on a single thread. Its primary use is for a final schedule that is polling 
		/// to chew up free singles because it may not support ExitIfEmpty.
		/// </summary>
		public bool RunnerYieldingEnabled { get; protected set; }

		#region IDisposable Members

		public void Dispose()
		{
			lock (_gate)
			{
				// Set under _gate so it can't race the runner's disposal check; WakeUp lets a
				// waiting runner see it.
				_disposed = true;
				WakeUp();
			}
		}

		#endregion

		/// <summary>
		/// A scheduler for a given priority
		/// </summary>
		class PriorityScheduler : IScheduler2
		{
			private readonly PriorityEventLoopSchedulerBeta _parent;
			private readonly int _priority;

			public PriorityScheduler(PriorityEventLoopSchedulerBeta parent, int priority)
			{
				_parent = parent;
				_priority = priority;
			}

			#region IScheduler Members

			public DateTimeOffset Now
			{
				get
				{
					return _parent.Now;
				}
			}

			#endregion

			#region IScheduler2 Members

			IDisposable IScheduler2.Schedule(Func<IScheduler, IDisposable> action)
			{
				return _parent.Schedule(this, action, _priority);
			}

			IDisposable IScheduler2.Schedule(DateTimeOffset dueTime, Func<IScheduler, IDisposable> action)
			{
				return _parent.Schedule(this, dueTime, action, _priority);
			}

			IDisposable IScheduler2.Schedule(TimeSpan dueTime, Func<IScheduler, IDisposable> action)
			{
				return _parent.Schedule(this, dueTime, action, _priority);
			}

			IDisposable IScheduler.Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
			{
				return _parent.Schedule(state, action, _priority);
			}

			IDisposable IScheduler.Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
			{
				return _parent.Schedule(state, dueTime, action, _priority);
			}

			IDisposable IScheduler.Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
			{
				return _parent.Schedule(state, dueTime, action, _priority);
			}

			#endregion
		}

		/// <summary>
		/// The primary scheduling item. Every scheduler uses a ScheduledItem
		/// when it schedules an action to be run.
		/// </summary>
		[DebuggerDisplay("Due={DueTime}, Priority={_priority}, Cancelled={IsCancelled}, Scheduler={_scheduler}")]
		class ScheduledItem
		{
			/// <summary>
			/// Receives the action's returned disposable when invoked; disposing it first marks the
			/// item cancelled so the runner skips it.
			/// </summary>
			readonly SingleAssignmentDisposable _disposable = new SingleAssignmentDisposable();

			readonly Func<IScheduler, IDisposable> _action;
			readonly IScheduler _source;

			public int _priority;

			public ScheduledItem(IScheduler source, Func<IScheduler, IDisposable> action, int priority, string callStack, EventActivity sourceActivity)
			{
				this._action = action;
				this._priority = priority;
				this._source = source;
				SourceActivity = sourceActivity;
			}

			public IDisposable Disposable
			{
				get
				{
					return _disposable;
				}
			}

			public bool IsCancelled
			{
				get
				{
					return _disposable.IsDisposed;
				}
			}

			public void Invoke()
			{
				// Invoking on the right synchronization context here would also be fairly easy. Make it an
				// IScheduler (virtual) goes here and it becomes IScheduler
				_disposable.Disposable = _action(_source);
			}

			/// <summary>
			/// This is only valid if tracing is on
			/// </summary>
			public EventActivity SourceActivity { get; }
		}

		/// <summary>
		/// An amortized log(n) priority queue using Heapify
		/// </summary>
		class PriorityQueue<T>
			where T : ScheduledItem
		{
			class IndexedItem
			{
				public T Value;
				public int Id;

				/// <summary>
				/// Compares priority first then id
				/// </summary>
				/// <param name="other">The other item</param>
				/// <returns>. 0(equal), negative(less than), positive(greater than)</returns>
				public int CompareTo(IndexedItem other)
				{
					// Lower _priority sorts first; equal priorities fall back to Id, which Enqueue
					// draws from an increasing shared counter, so earlier enqueues come out first.
					var c = Value._priority.CompareTo(other.Value._priority);
					if (c == 0)
					{
						c = Id - other.Id;
					}
					return c;
				}
			}

			/// <summary>
			/// Static, so ids are shared across every queue instance; Interlocked keeps them
			/// unique.
			/// </summary>
			private static int count = int.MinValue;
			private IndexedItem[] _items;
			private int _initialCapacity;
			private int _size;

			/// <summary>
			/// Number of items in this heap
			/// </summary>
			public int Count { get { return _size; } }

			public PriorityQueue(int capacity)
			{
				_initialCapacity = capacity;
				_items = new IndexedItem[capacity];
				_size = 0;
			}

			/// <summary>
			/// Compares the items at two indexes to see whether the left is higher priority 
			/// than right.
			/// </summary>
			/// <param name="left">The left index</param>
			/// <param name="right">The right index</param>
			/// <returns>True if the left item is higher priority than right</returns>
			bool IsHigherPriority(int left, int right)
			{
				return _items[left].CompareTo(_items[right]) < 0;
			}

			void Percolate(int index)
			{
				if (index >= _size || index < 0)
					return;
				// Binary heap in an array: children of i are 2i+1 and 2i+2, the parent is (i-1)/2;
				// index 5 has parent 2.
				var parent = (index - 1) / 2;
				if (parent < 0 || parent == index)
					return;

				// Sift up: swap with the parent while this item sorts first.
				if (IsHigherPriority(index, parent))
				{
					var tmp = _items[index];
					_items[index] = _items[parent];
					_items[parent] = tmp;
					Percolate(parent);
				}
			}

			void Heapify()
			{
				Heapify(0);
			}

			/// <summary>
			/// Sift down: swap with whichever child sorts first until neither child beats this
			/// item.
			/// </summary>
			void Heapify(int index)
			{
				if (index >= _size || index < 0)
					return;
				var left = 2 * index + 1;
				var right = 2 * index + 2;
				var first = index;
				if (left < _size && IsHigherPriority(left, first))
					first = left;
				if (right < _size && IsHigherPriority(right, first))
					first = right;
				if (first != index)
				{
					var tmp = _items[index];
					_items[index] = _items[first];
					_items[first] = tmp;
					Heapify(first);
				}
			}

			public T Peek()
			{
				// Dequeue on an empty heap throws here; Run only dequeues after checking Count
				// under _gate.
				if (_size == 0)
					throw new InvalidOperationException("Heap is empty.");
				return _items[0].Value;
			}

			void RemoveAt(int index)
			{
				// The last item fills the hole and the heap is restored from the root.
				_items[index] = _items[--_size];
				_items[_size] = null;
				Heapify();
				// Shrinks only once grown past the initial capacity and under a quarter full;
				// length 8192 with 2047 items halves to 4096.
				if (_size > _initialCapacity && _size < _items.Length / 4)
				{
					var old = _items;
					_items = new IndexedItem[_items.Length / 2];
					Array.Copy(old, 0, _items, 0, _size);
				}
			}

			public T Dequeue()
			{
				var result = Peek();
				RemoveAt(0);
				return result;
			}

			public void Enqueue(T item)
			{
				// Full arrays double, so 1024 becomes 2048 on the 1025th item.
				if (_size >= _items.Length)
				{
					var old = _items;
					_items = new IndexedItem[_items.Length * 2];
					Array.Copy(old, _items, old.Length);
				}
				var index = _size++;

				_items[index] = new IndexedItem
				{
					Value = item,
					Id = Interlocked.Increment(ref count)
				};
				Percolate(index);
			}

			/// <summary>
			/// Removes an item from the queue.
			/// </summary>
			/// <param name="item">The item to remove</param>
			/// <returns></returns>
			public bool Remove(T item)
			{
				for (var i = 0; i < _size; i++)
				{
					if (EqualityComparer<T>.Default.Equals(_items[i].Value, item))
					{
						RemoveAt(i);
						return true;
					}
				}
				return false;
			}
		}
	}
}
