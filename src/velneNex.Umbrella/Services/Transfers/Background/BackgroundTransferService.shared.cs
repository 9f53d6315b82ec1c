/*
 * Keeps a persisted application queue of transfers in step with the platform's native background
 * transfer queue. InitService loads the persisted list, builds in-memory Transfer objects keyed by
 * native id, and reconciles them with the native queue before marking the service initialized.
 * TryEnqueue, Dequeue and the queue observable all work through the _pendings dictionary and the
 * persisted _queue, and the lookups in FindTransfer throw until initialization has finished. Each
 * Transfer pushes progress to a replayed subject and runs its completion once, on the completion
 * scheduler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;
using System.Reactive;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Services.Contract.Transfers;
using Windows.Networking.BackgroundTransfer;
using System.Reactive.Linq;
using System.Collections.Concurrent;

namespace velneNex.Umbrella.Services.Transfers.Background
{
	/// <summary>
	/// This service uses the native "BackgroundTransfer"
	/// </summary>
	/// <remarks>
	/// Watch out:
	/// * When a transfer is completed, the background task MUST unregister the event handler of the BackgroundDownloader (background context/instance).
	///		The BackgroundTransfer will continue to operate but your code won't be notified of any change.
	/// * The transfer complete status is not only on transfer.IsComplete. Status code can be OK, NotFound, ConnectionError, or Unknown.
	/// </remarks>
	public class BackgroundTransferService<T> : ITransferService<T>, IDisposable
		where T: class
	{
		private readonly string _name;
		private readonly ITransferHandler<T> _handler;
		private readonly IScheduler _progressPropagationScheduler;
		private readonly IScheduler _completionScheduler;
		private readonly FuncAsync<object> _service;
		/// <summary>
		/// Persisted list of transfer data; it is the source for GetAndObserveQueue and is updated
		/// on enqueue and dequeue.
		/// </summary>
		private readonly ObservableDataPersisterDecorator<IImmutableList<TransferData<T>>> _queue;
		/// <summary>
		/// Assigned in InitService from the persisted queue's ids and not read anywhere else in
		/// this class.
		/// </summary>
		private string[] _originalQueueIds;
		/// <summary>
		/// In-memory transfers keyed by NativeId. It is replaced wholesale during InitService, so
		/// it is only meaningful after initialization.
		/// </summary>
		private ConcurrentDictionary<object, Transfer> _pendings;

		private readonly SingleAssignmentDisposable _startSubscription = new SingleAssignmentDisposable();

		public void Start()
		{
		}

		private void SelfStart()
		{
			// Runs GetService on the completion scheduler. The handle is kept so that Dispose can
			// cancel a start that has not finished.
			_startSubscription.Disposable = _completionScheduler.ScheduleTask((ct, _) => GetService(ct));
		}

		/// <summary>
		/// Loads the persisted queue, reconciles it against the native queue, and returns the
		/// native service object.
		/// </summary>
		private async Task<object> InitService(CancellationToken ct)
		{
			// A missing persisted queue is treated as empty, so reconciliation and later updates
			// start from an empty list.
			var queue = await _queue.Load(ct) ?? ImmutableList<TransferData<T>>.Empty;

			// ToDictionary throws if two persisted entries share a NativeId.
			var pendings = queue.ToDictionary(d => d.NativeId, CreateTransfer);
			// The concurrent dictionary receives a copy, so the later removals from the local
			// pendings only narrow the working set used for reconciliation.
			_pendings = new ConcurrentDictionary<object, Transfer>(pendings);
			_originalQueueIds = pendings.Values.Select(i => i.Id).ToArray(); // For logging purpose only

			var service = await CreateService(ct);

			// Merge inconsistent state
			foreach (var nat in await LoadNativeQueue(ct, service))
			{
				// A native item with no application entry fails this removal and is dequeued
				// natively with isCompleted false. Matched entries are removed here, so whatever
				// remains afterwards exists only in the application queue.
				if (!pendings.Remove(nat.Key))
				{
					// Log if we found in transfer queue something we should not keep
					this.Log().ErrorFormat("Inconsistent state: Found an item in the system transfer queue '{0}' which is not in the application queue. " + "Transfer will be cancelled.", _name);
					await NativeDequeue(ct, service, nat.Value, false);
				}
			}

			// Log if the app's queue was from a previous queue (so the current queue is corrupted)
			if (pendings.Any())
			{
				this.Log().Error(("Inconsistent state: Found some items in the application which are missing from the system queue '{0}'. This may occures if the service was disposed while completing a transfer." + "Complete those transfers now.").InvariantCultureFormat(_name));
				foreach (var orphean in pendings.Values)
				{
					// These remaining transfers are still in _pendings. Completing them with a
					// null final progress pushes null to their observers once.
					orphean.OnComplete(null); // we are unable to retrieve the native object which may have raised a failure, so we use a null result object instead (final progress).
				}
			}

			// Set only after reconciliation, so FindTransfer and ToTransfers throw for callers
			// that do not first await GetService.
			IsInitialized = true;

			return service;
		}

		private bool IsInitialized { get; set; }

		internal Task<object> GetService(CancellationToken ct)
		{
			return _service(ct);
		}

		public IObservable<IImmutableList<ITransfer<T>>> GetAndObserveQueue()
		{
			// Each subscription awaits the service first, so the queue is never mapped to
			// transfers before initialization.
			return Observable.DeferAsync(async ct =>
			{
				await GetService(ct);

				return _queue.GetAndObserve().Select(ToTransfers);
			});
		}

		/// <summary>
		/// Returns the existing transfer when the item is already queued. Otherwise it creates a
		/// request, enqueues it natively, registers and persists it, and then starts it.
		/// </summary>
		public async Task<ITransfer<T>> TryEnqueue(CancellationToken ct, T item)
		{
			item.Validation().NotNull("item");

			var service = await GetService(ct);

			var transfer = FindTransfer(item);
			if (transfer != null)
			{
				return transfer; // This item is already in the queue
			}

			var itemRequest = await _handler.CreateRequest(ct, item);

			using (var enqueueOperation = await NativeEnqueue(ct, service, item, itemRequest))
			{
				try
				{
					ct.ThrowIfCancellationRequested();

					// Registration happens before the second lookup, so two concurrent calls for
					// the same item can each see the other's transfer.
					if (!_pendings.TryAdd(enqueueOperation.Transfer.NativeId, enqueueOperation.Transfer))
					{
						throw new InvalidOperationException("Inconsistent state: Two transfers of the session have the same id.");
					}

					// Excludes its own transfer. If a concurrent call has already registered one
					// for the same item, this native operation is aborted and the other transfer
					// is returned.
					transfer = FindTransfer((item), enqueueOperation.Transfer);
					if (transfer != null)
					{
						// Manages the "parallel call":
						enqueueOperation.Abort(); // Cancel this transfer
						_pendings.TryRemove(enqueueOperation.Transfer.NativeId, out var _); // Remove it from local queue
						return transfer;
					}

					// Persisting happens before Start, so a started transfer always has a
					// persisted entry unless this update throws.
					await _queue.Update(ct, q => (q ?? ImmutableList<TransferData<T>>.Empty).Add(enqueueOperation.Transfer.Data)); // Add transfer in queue

					// Start the transfer
					enqueueOperation.Start();
				}
				catch (Exception e)
				{
					this.Log().Error("Failed to enqueue an item", e);

					// On any failure, including cancellation, the native operation is aborted and
					// the in-memory entry is removed before the exception is rethrown.
					enqueueOperation.Abort();
					_pendings.TryRemove(enqueueOperation.Transfer.NativeId, out var _);

					throw;
				}

				return enqueueOperation.Transfer;
			}
		}

		/// <summary>
		/// Removes a transfer from the persisted queue, matching by Id, then from _pendings, then
		/// from the native queue, and finally disposes it.
		/// </summary>
		private async Task Dequeue(CancellationToken ct, Transfer transfer)
		{
			// Remove from persisted queue
			await _queue.Update(ct, q => (q ?? ImmutableList<TransferData<T>>.Empty).Remove(transfer.Data, FuncEqualityComparer<TransferData<T>>.Create(d => d.Id)));

			// Remove from in mem queue
			if (_pendings.TryRemove(transfer.NativeId, out var removing) && removing == transfer)
			{
				this.Log().InfoFormat("Transfer '{0}' was removed from queue.", transfer.Id);
			}
			else if (removing != null && removing != transfer)
			{
				// TryRemove took out a different transfer with the same NativeId, so that transfer
				// is put back.
				_pendings.TryAdd(removing.NativeId, removing); // Prevent others to start a transfer while the native is complete

				this.Log().Error("Inconsistent state: There is already a transfer which use the task id of this transfer (a same TaskId was created twice by the sessions ?)!");
			}

			// A failure to remove the native transfer is logged and not rethrown, so the transfer
			// is still disposed.
			try
			{
				// Remove from native queue
				var service = await GetService(ct);
				var nativeTransfer = await transfer.GetNative(ct);
				await NativeDequeue(ct, service, nativeTransfer, true);
			}
			catch (Exception e)
			{
				this.Log().Error("Failed to remove a transfer", e);
			}

			transfer.Dispose();
		}

		private Transfer CreateTransfer(TransferData<T> data)
		{
			return new Transfer(this, data);
		}

		/// <summary>
		/// A null queue maps to an empty array. Each persisted entry is looked up in _pendings by
		/// NativeId, and the lookup yields null when no transfer is registered.
		/// </summary>
		private IImmutableList<ITransfer<T>> ToTransfers(IImmutableList<TransferData<T>> queue)
		{
			if (queue == null)
				return ImmutableArray<ITransfer<T>>.Empty;

			return queue
				.Select(FindTransfer)
				.Trim()
				.ToImmutableArray<ITransfer<T>>();
		}

		/// <summary>
		/// Matches on Source.Equals against every pending transfer. `except` skips one instance,
		/// which TryEnqueue uses to exclude its own new transfer.
		/// </summary>
		private ITransfer<T> FindTransfer(T item, ITransfer<T> except = null)
		{
			if (!IsInitialized)
			{
				throw new InvalidOperationException("You must initalized the service first (Reload state from system queue).");
			}

			return _pendings.Values.FirstOrDefault(t => t != except && t.Source.Equals(item));
		}
		/// <summary>
		/// Direct lookup by NativeId. It returns null when the id is not pending.
		/// </summary>
		private ITransfer<T> FindTransfer(TransferData<T> data)
		{
			if (!IsInitialized)
			{
				throw new InvalidOperationException("You must initalized the service first (Reload state from system queue).");
			}

			return _pendings.GetValueOrDefault(data.NativeId);
		}

		#region Dispose
		/// <summary>
		/// Only cancels the scheduled start. The pending transfers are not disposed here.
		/// </summary>
		public void Dispose()
		{
			_startSubscription.Dispose();
		}
		#endregion

		#region Platform API
		private class EnqueuingOperation : IDisposable
		{
			public Transfer Transfer { get { throw new NotImplementedException("BackgroundTransfer service is not supported on this platform"); } }

			public void Start() => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");
			public void Abort() => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

			public void Dispose()
			{
				
			}
		}

		private async Task<object> CreateService(CancellationToken ct) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");
		private async Task<IEnumerable<KeyValuePair<object, object>>> LoadNativeQueue(CancellationToken ct, object service) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

		private async Task<EnqueuingOperation> NativeEnqueue(CancellationToken ct, object service, T item, ITransferRequest itemRequest) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");
		private async Task NativeDequeue(CancellationToken ct, object service, object transfer, bool isCompleted) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

		private class Transfer : ITransfer<T>, IDisposable
		{
			private readonly BackgroundTransferService<T> _owner;

			private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
			private readonly SingleAssignmentDisposable _completion = new SingleAssignmentDisposable();

			/// <summary>
			/// Replays the latest progress to new subscribers of GetAndObserveProgress.
			/// </summary>
			private readonly ReplayOneSubject<TransferProgress> _progress;
			private FuncAsync<object> _getNativeTransfer;

			public Transfer(BackgroundTransferService<T> owner, T source, ITransferRequest request, object nativeTransfer)
			{
			}

			public Transfer(BackgroundTransferService<T> owner, TransferData<T> data)
			{
			}

			public TransferData<T> Data { get; }

			public object NativeId => Data.NativeId;
			public string Id => Data.Id;
			public DateTimeOffset EnqueueDate => Data.EnqueueDate;

			public Uri SourceUri => Data.SourceUri;
			public T Source => Data.Source;

			public Task Cancel(CancellationToken ct) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

			private async Task<object> TryGetDownloadedFile(CancellationToken ct) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

			public Task Pause(CancellationToken ct) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

			public Task Resume(CancellationToken ct) => throw new NotImplementedException("BackgroundTransfer service is not supported on this platform");

			public Task<object> GetNative(CancellationToken ct) => _getNativeTransfer(ct);

			public IObservable<TransferProgress> GetAndObserveProgress() => _progress;

			/// <summary>
			/// 0 while running and 1 once OnComplete has won; it is set only through Interlocked.
			/// </summary>
			private int _isCompleted;
			internal void OnProgress(TransferProgress progress)
			{
				// After completion, further progress is dropped so that it does not follow the
				// final value.
				if (_isCompleted == 1)
				{
					return;
				}

				_progress.OnNext(progress);
			}

			internal void OnComplete(TransferProgress finalProgress)
			{
				// Only the first caller switches the flag from 0 to 1. For example, a second
				// OnComplete sees 1 and returns without pushing or scheduling anything.
				if (Interlocked.CompareExchange(ref _isCompleted, 1, 0) != 0)
				{
					return;
				}

				// The final progress is published before completion is scheduled. _completion is
				// single-assignment, and the flag guarantees it is assigned only once.
				_progress.OnNext(finalProgress);
				_completion.Disposable = _owner._completionScheduler.ScheduleTask(finalProgress, (ct, _, s) => Complete(ct, s));
			}

			private async Task Complete(CancellationToken ct, TransferProgress finalProgress) => throw new NotSupportedException("Platform not supported");


			/// <summary>
			/// Disposing cancels a pending scheduled completion along with the transfer's
			/// subscriptions.
			/// </summary>
			public void Dispose()
			{
				_subscriptions.Dispose();
				_completion.Dispose();
			}
		}
		#endregion
	}
}
