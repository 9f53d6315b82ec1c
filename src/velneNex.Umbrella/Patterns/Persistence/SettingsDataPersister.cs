/*
 * Stores a single T under one settings key, and every public operation runs under one AsyncLock
 * per instance. Load, Save and Remove each take the lock around a single settings call. Update
 * takes the lock once for a read, the caller's updater and a conditional write, so other calls on
 * this instance can't run between the read and the write. A key with no stored value loads as
 * null.
 */
using System;
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Patterns.Persistence
{
    public class SettingsDataPersister<TKey, T> : IDataPersister<T>
        where T : class
    {
        /// <summary>
        /// The lock belongs to this instance, so it only orders calls made through this persister,
        /// not other persisters that use the same service or key.
        /// </summary>
        private readonly AsyncLock _lock = new AsyncLock();
        private readonly ISettingsService<TKey> _settingsService;
        private readonly TKey _key;

        public SettingsDataPersister(ISettingsService<TKey> settingsService, TKey key)
        {
            _settingsService = settingsService
                .Validation()
                .NotNull("settingsService");
            // The key is stored as given, with no null check.
            _key = key;
        }

        public async Task<T> Load(CancellationToken ct)
        {
            // The lock is held until the loaded value is returned, and ct can also cancel the wait
            // for the lock.
            using (await _lock.LockAsync(ct))
                return await InnerLoad(ct);
        }

        public async Task Remove(CancellationToken ct)
        {
            using (await _lock.LockAsync(ct))
                await _settingsService.ClearValue(_key).ToTask(ct);
        }

        public async Task Save(CancellationToken ct, T data)
        {
            using (await _lock.LockAsync(ct))
                await InnerSave(ct, data);
        }

        public async Task<T> Update(CancellationToken ct, DataPersisterUpdaterWithContext<T> updater)
        {
            // InnerLoad and InnerSave are called here instead of Load and Save, which would try to
            // take the lock again.
            using (await _lock.LockAsync(ct))
            {
                var current = await InnerLoad(ct);
                var transactionContext = new DataPersisterTransactionContext();
                var updated = updater(current, transactionContext);
                // If the updater doesn't commit, nothing is saved and the value that was loaded is
                // returned. For example, if nothing is stored and the updater returns a new object
                // without committing, the result is null.
                if (transactionContext.IsCommitted)
                {
                    await InnerSave(ct, updated);
                    return updated;
                }
                return current;
            }
        }

        public async Task<T> Update(CancellationToken ct, DataPersisterAsyncUpdaterWithContext<T> asyncUpdater)
        {
            using (await _lock.LockAsync(ct))
            {
                var current = await InnerLoad(ct);
                var transactionContext = new DataPersisterTransactionContext();
                // This works like the synchronous overload, except that the updater also receives
                // ct and is awaited while the lock is held.
                var updated = await asyncUpdater(ct, current, transactionContext);
                if (transactionContext.IsCommitted)
                {
                    await InnerSave(ct, updated);
                    return updated;
                }
                return current;
            }
        }

        private Task<T> InnerLoad(CancellationToken ct)
        {
            // When the key has no value, the factory supplies default(T), which is null because T
            // is a class.
            return _settingsService.GetValue<T>(_key, () => default(T)).FirstAsync(ct);
        }

        private Task InnerSave(CancellationToken ct, T data)
        {
            return _settingsService.SetValue(_key, data).ToTask(ct);
        }
    }
}
