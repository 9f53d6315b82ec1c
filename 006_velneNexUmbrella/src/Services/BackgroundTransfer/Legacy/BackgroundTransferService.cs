using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	/// <summary>
	/// The queue of the legacy transfer items, grouped by scope. An enqueued item waits until the
	/// worker started by <see cref="Start"/> reaches it; items are transferred one at a time, oldest
	/// first, over HTTP: the upload content (if any) is sent with the item's method and headers, and
	/// the response body is written to the download content. Each item has one state stream, which
	/// completes when the transfer completes and fails when it fails or is cancelled
	/// (<see cref="CancelException"/>). The queue (without contents) is kept by the persister, so it
	/// can be listed again after a restart.
	/// </summary>
	public class BackgroundTransferService : IBackgroundTransferService, IDisposable
	{
		private static readonly ILog _log = LogManager.GetLogger(typeof(BackgroundTransferService));

		/// <summary>
		/// While the worker has nothing to do, it checks this often whether it was stopped.
		/// </summary>
		private static readonly TimeSpan IdleCheckPeriod = TimeSpan.FromSeconds(2);

		private readonly object _gate = new object();
		private readonly IDataPersister<BackgroundTransferQueue> _persister;
		private readonly int _enqueueLimit;
		private readonly HttpClient _client;
		private readonly SemaphoreSlim _loading = new SemaphoreSlim(1, 1);
		private readonly AutoResetEvent _itemEnqueued = new AutoResetEvent(false);
		private readonly Subject<string> _statsChanged = new Subject<string>();

		private readonly List<Entry> _entries = new List<Entry>();
		private readonly Dictionary<string, Subject<IBackgroundTransferItemStatusObservable>> _scopeObservers = new Dictionary<string, Subject<IBackgroundTransferItemStatusObservable>>(StringComparer.Ordinal);
		private readonly Dictionary<string, BackgroundTransferStats> _stats = new Dictionary<string, BackgroundTransferStats>(StringComparer.Ordinal);

		private bool _isLoaded;
		private int _isRunning;

		/// <param name="interactionScheduler">Where the items' async values (Enqueue, Cancel, Remove) are delivered.</param>
		/// <param name="persister">Keeps the queue.</param>
		/// <param name="enqueueLimit">How many items a scope may hold; enqueuing more fails with <see cref="EnqueueLimitException"/>.</param>
		/// <param name="client">Runs the requests (a new client when none is given).</param>
		public BackgroundTransferService(IScheduler interactionScheduler, IDataPersister<BackgroundTransferQueue> persister, int enqueueLimit = int.MaxValue, HttpClient client = null)
		{
			InteractionScheduler = interactionScheduler.NotNull("interactionScheduler");
			_persister = persister.NotNull("persister");
			_enqueueLimit = enqueueLimit;
			_client = client ?? new HttpClient();
		}

		internal IScheduler InteractionScheduler { get; private set; }

		public IBackgroundTransferItem Create(string scope, string uri)
		{
			return new BackgroundTransferItem(this, scope, uri);
		}

		public async Task<IBackgroundTransferItemStatusObservable[]> GetQueue(CancellationToken ct, string scope, Expression<Func<IBackgroundTransferItem, bool>> equalityComparer, int page, int perPage)
		{
			await EnsureLoaded(ct);

			var predicate = equalityComparer == null ? (item => true) : equalityComparer.Compile();

			lock (_gate)
			{
				// Newest first, as the queue is stored.
				return _entries
					.Where(e => e.Item.Scope == scope && predicate(e.Item))
					.OrderByDescending(e => e.Item.EnqueuedDate)
					.Skip(page * perPage)
					.Take(perPage)
					.Select(e => (IBackgroundTransferItemStatusObservable)e.Status)
					.ToArray();
			}
		}

		/// <summary>
		/// The state stream of each item enqueued in the scope from now on.
		/// </summary>
		public IObservable<IBackgroundTransferItemStatusObservable> ObserveScope(string scope)
		{
			lock (_gate)
			{
				return GetScopeObserver(scope);
			}
		}

		/// <summary>
		/// Transfers the enqueued items, one at a time. With <paramref name="continuousMonitoring"/>,
		/// it then waits for new items until <paramref name="ct"/> is cancelled; otherwise it ends when
		/// the queue is empty. Only one worker runs at a time: a second call while one runs returns at
		/// once.
		/// </summary>
		public async Task Start(CancellationToken ct, bool continuousMonitoring = true)
		{
			await EnsureLoaded(ct);

			if (Interlocked.CompareExchange(ref _isRunning, 1, 0) != 0)
			{
				return;
			}

			try
			{
				while (!ct.IsCancellationRequested)
				{
					var next = GetNextEnqueued();
					if (next != null)
					{
						await Transfer(ct, next);
						continue;
					}

					if (!continuousMonitoring)
					{
						break;
					}

					await _itemEnqueued.WaitOneAsync(IdleCheckPeriod, ct);
				}
			}
			finally
			{
				_isRunning = 0;
			}
		}

		/// <summary>
		/// Counts of the scope's transfers; PropertyChanged is raised on <paramref name="notifyPropertyChangedScheduler"/>.
		/// </summary>
		public IBackgroundTransferStats GetStats(string scope, IScheduler notifyPropertyChangedScheduler)
		{
			lock (_gate)
			{
				return new StatsView(GetStatsOf(scope), _statsChanged.Where(s => s == scope), notifyPropertyChangedScheduler);
			}
		}

		/// <summary>
		/// Puts a new item in the queue of its scope and gives its state stream. An item already
		/// queued gives the stream it has.
		/// </summary>
		internal async Task<IObservable<BackgroundTransferState>> Enqueue(CancellationToken ct, BackgroundTransferItem item, IScheduler scheduler)
		{
			await EnsureLoaded(ct);

			Entry entry;
			BackgroundTransferStats stats;
			lock (_gate)
			{
				stats = GetStatsOf(item.Scope);
				entry = _entries.FirstOrDefault(e => e.Item == item);
				if (entry != null)
				{
					return Observe(entry, stats, scheduler);
				}

				if (item.State != BackgroundTransferItem.ItemState.New || item.IsRemoved != 0)
				{
					throw new InvalidOperationException("Only a new item can be enqueued ({0}).".InvariantCultureFormat(item));
				}

				if (_entries.Count(e => e.Item.Scope == item.Scope) >= _enqueueLimit)
				{
					throw new EnqueueLimitException(_enqueueLimit);
				}

				var now = DateTimeOffset.UtcNow.DateTime;
				item.EnqueuedDate = now;
				item.LastUpdateDate = now;
				item.State = BackgroundTransferItem.ItemState.Enqueued;

				entry = new Entry(item);
				entry.Status.OnNext(BackgroundTransferState.CreateWaiting(WaitingReason.WaitingForBeingEnqueue));
				_entries.Add(entry);
			}

			await Persist(ct);

			// The worker is told only once the item is saved, so a restart cannot lose a transfer
			// that already began.
			_itemEnqueued.Set();
			GetScopeObserverLocked(item.Scope).OnNext(entry.Status);

			return Observe(entry, stats, scheduler);
		}

		/// <summary>
		/// Stops the item's transfer: its state stream fails with <see cref="CancelException"/> and it
		/// leaves the queue.
		/// </summary>
		internal async Task Cancel(CancellationToken ct, BackgroundTransferItem item)
		{
			var entry = Find(item);
			if (entry == null)
			{
				return;
			}

			CancelEntry(entry);
			RemoveEntry(entry);
			await Persist(ct);
		}

		/// <summary>
		/// Takes the item out of the queue, cancelling it first when it is not finished.
		/// </summary>
		internal async Task Remove(CancellationToken ct, BackgroundTransferItem item)
		{
			if (Interlocked.Exchange(ref item.IsRemoved, 1) == 1)
			{
				return;
			}

			var entry = Find(item);
			if (entry == null)
			{
				return;
			}

			CancelEntry(entry);
			RemoveEntry(entry);
			await Persist(ct);

			entry.Status.Dispose();
		}

		public void Dispose()
		{
			lock (_gate)
			{
				foreach (var entry in _entries)
				{
					entry.Cancellation.Cancel();
				}
			}
			_statsChanged.OnCompleted();
			_client.Dispose();
		}

		private IObservable<BackgroundTransferState> Observe(Entry entry, BackgroundTransferStats stats, IScheduler scheduler)
		{
			var scope = entry.Item.Scope;
			var states = entry.Status
				.UpdateStats(stats)
				.DoOnSubscribe(() => _statsChanged.OnNext(scope))
				.Finally(() => _statsChanged.OnNext(scope));

			return scheduler == null ? states : states.ObserveOn(scheduler);
		}

		private async Task Transfer(CancellationToken ct, Entry entry)
		{
			var item = entry.Item;
			var status = entry.Status;

			using (var transferCancellation = CancellationTokenSource.CreateLinkedTokenSource(ct, entry.Cancellation.Token))
			{
				var token = transferCancellation.Token;
				try
				{
					_log.InfoFormat("Transferring {0}", item);

					using (var request = new HttpRequestMessage(new HttpMethod(item.Method ?? "GET"), item.Uri))
					{
						if (item.IsUpload)
						{
							status.OnNext(BackgroundTransferState.CreateUpload(0));
							request.Content = await ReadContent(token, item.UploadContent);
						}

						foreach (var header in item.Headers)
						{
							if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
							{
								request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
							}
						}

						using (var response = await _client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
						{
							var statusCode = (long)response.StatusCode;
							var length = response.Content.Headers.ContentLength;

							status.OnNext(BackgroundTransferState.CreateDownload(statusCode, 0));

							using (var source = await response.Content.ReadAsStreamAsync(token))
							using (var target = await item.DownloadContent.GetStream(token, StreamMode.Write))
							{
								var buffer = new byte[81920];
								long received = 0;
								int read;
								while ((read = await source.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
								{
									await target.WriteAsync(buffer, 0, read, token);
									received += read;

									if (length.HasValue && length.Value > 0)
									{
										status.OnNext(BackgroundTransferState.CreateDownload(statusCode, Math.Min(1.0, (double)received / length.Value)));
									}
								}
							}

							SetState(item, BackgroundTransferItem.ItemState.Completed);
							await Persist(CancellationToken.None);

							_log.InfoFormat("Transferred {0} ({1})", item, statusCode);
							status.OnNext(BackgroundTransferState.CreateComplete(statusCode));
							status.OnCompleted();
						}
					}
				}
				catch (Exception e)
				{
					if (entry.Cancellation.IsCancellationRequested)
					{
						// Cancel already reported it.
						return;
					}

					if (ct.IsCancellationRequested && e is OperationCanceledException)
					{
						// The worker was stopped: the item stays enqueued for the next start.
						return;
					}

					_log.Error("Transfer of {0} failed".InvariantCultureFormat(item), e);

					SetState(item, BackgroundTransferItem.ItemState.Error);
					await Persist(CancellationToken.None);

					status.OnError(e);
				}
			}
		}

		private static async Task<HttpContent> ReadContent(CancellationToken ct, IStreamProvider provider)
		{
			byte[] bytes;
			using (var stream = await provider.GetStream(ct, StreamMode.Read))
			using (var copy = new MemoryStream())
			{
				await stream.CopyToAsync(copy, 81920, ct);
				bytes = copy.ToArray();
			}

			var content = new ByteArrayContent(bytes);
			if (provider.ContentType.HasValueTrimmed())
			{
				content.Headers.TryAddWithoutValidation("Content-Type", provider.ContentType);
			}
			return content;
		}

		private void CancelEntry(Entry entry)
		{
			var item = entry.Item;
			if (item.State == BackgroundTransferItem.ItemState.Enqueued || item.State == BackgroundTransferItem.ItemState.New)
			{
				_log.InfoFormat("Cancelled {0}", item);

				entry.Cancellation.Cancel();
				SetState(item, BackgroundTransferItem.ItemState.Canceled);
				entry.Status.OnError(new CancelException());
			}
		}

		private static void SetState(BackgroundTransferItem item, BackgroundTransferItem.ItemState state)
		{
			item.State = state;
			item.LastUpdateDate = DateTimeOffset.UtcNow.DateTime;
		}

		private Entry Find(BackgroundTransferItem item)
		{
			lock (_gate)
			{
				return _entries.FirstOrDefault(e => e.Item == item);
			}
		}

		private void RemoveEntry(Entry entry)
		{
			lock (_gate)
			{
				_entries.Remove(entry);
			}
		}

		private Entry GetNextEnqueued()
		{
			lock (_gate)
			{
				return _entries
					.Where(e => e.Item.State == BackgroundTransferItem.ItemState.Enqueued && !e.Cancellation.IsCancellationRequested)
					.OrderBy(e => e.Item.EnqueuedDate)
					.FirstOrDefault();
			}
		}

		private Subject<IBackgroundTransferItemStatusObservable> GetScopeObserverLocked(string scope)
		{
			lock (_gate)
			{
				return GetScopeObserver(scope);
			}
		}

		private Subject<IBackgroundTransferItemStatusObservable> GetScopeObserver(string scope)
		{
			Subject<IBackgroundTransferItemStatusObservable> observer;
			if (!_scopeObservers.TryGetValue(scope, out observer))
			{
				_scopeObservers[scope] = observer = new Subject<IBackgroundTransferItemStatusObservable>();
			}
			return observer;
		}

		private BackgroundTransferStats GetStatsOf(string scope)
		{
			BackgroundTransferStats stats;
			if (!_stats.TryGetValue(scope, out stats))
			{
				_stats[scope] = stats = new BackgroundTransferStats();
			}
			return stats;
		}

		private async Task Persist(CancellationToken ct)
		{
			BackgroundTransferQueue queue;
			lock (_gate)
			{
				queue = BackgroundTransferQueue.FromItems(_entries.Select(e => e.Item).Where(i => i.EnqueuedDate.HasValue).ToArray());
			}

			await _persister.Save(ct, queue);
		}

		/// <summary>
		/// Reads the saved queue once. The contents are not saved, so a saved item comes back as a
		/// finished entry of its scope (see the restoring constructor of <see cref="BackgroundTransferItem"/>).
		/// </summary>
		private async Task EnsureLoaded(CancellationToken ct)
		{
			if (_isLoaded)
			{
				return;
			}

			await _loading.WaitAsync(ct);
			try
			{
				if (_isLoaded)
				{
					return;
				}

				var queue = await _persister.Load(ct);
				var restored = (queue?.Scopes).Safe()
					.SelectMany(scope => scope.Value.Safe().Select(queueItem => new BackgroundTransferItem(this, scope.Key, queueItem, null)))
					.Select(item =>
					{
						var entry = new Entry(item);
						entry.Status.OnNext(BackgroundTransferState.CreateComplete(null));
						entry.Status.OnCompleted();
						return entry;
					})
					.ToArray();

				lock (_gate)
				{
					_entries.InsertRange(0, restored);
				}

				_isLoaded = true;
			}
			finally
			{
				_loading.Release();
			}
		}

		private sealed class Entry
		{
			public Entry(BackgroundTransferItem item)
			{
				Item = item;
				Status = new BackgroundTransferItemStatusSubject(item);
				Cancellation = new CancellationTokenSource();
			}

			public BackgroundTransferItem Item { get; private set; }

			public BackgroundTransferItemStatusSubject Status { get; private set; }

			public CancellationTokenSource Cancellation { get; private set; }
		}

		/// <summary>
		/// The counts of one scope, raising PropertyChanged on its scheduler whenever a transfer of
		/// the scope starts or ends.
		/// </summary>
		private sealed class StatsView : IBackgroundTransferStats
		{
			private static readonly string[] Properties = { "InQueueCount", "ErrorCount", "CompletedCount", "CanceledCount" };

			private readonly BackgroundTransferStats _stats;

			public StatsView(BackgroundTransferStats stats, IObservable<string> changed, IScheduler scheduler)
			{
				_stats = stats;
				changed
					.ObserveOn(scheduler)
					.Subscribe(_ => RaiseChanged(), e => _log.Error("Transfer stats failed", e));
			}

			public event PropertyChangedEventHandler PropertyChanged;

			public int InQueueCount { get { return _stats.InQueueCount; } }

			public int ErrorCount { get { return _stats.ErrorCount; } }

			public int CompletedCount { get { return _stats.CompletedCount; } }

			public int CanceledCount { get { return _stats.CanceledCount; } }

			private void RaiseChanged()
			{
				var handler = PropertyChanged;
				if (handler != null)
				{
					foreach (var property in Properties)
					{
						handler(this, new PropertyChangedEventArgs(property));
					}
				}
			}
		}
	}
}
