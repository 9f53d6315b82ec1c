using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Patterns.Persistence
{
	public static class DataPersisterExtensions
	{
		/// <summary>
		/// Read-modify-write with an updater whose result is always stored.
		/// </summary>
		public static Task<T> Update<T>(this IDataPersister<T> persister, CancellationToken ct, DataPersisterUpdater<T> updater)
		{
			if (persister == null)
			{
				throw new ArgumentNullException("persister");
			}

			if (updater == null)
			{
				throw new ArgumentNullException("updater");
			}

			return persister.Update(ct, (DataPersisterUpdaterWithContext<T>)((entity, context) =>
			{
				var updated = updater(entity);
				context.Commit();
				return updated;
			}));
		}

		/// <summary>
		/// Loads the stored value; a value that cannot be read (missing, corrupted, written by an
		/// older version…) gives default(T) instead of an exception. Cancellation still throws.
		/// </summary>
		public static async Task<T> SafeLoad<T>(this IDataPersister<T> persister, CancellationToken ct)
		{
			if (persister == null)
			{
				throw new ArgumentNullException("persister");
			}

			try
			{
				return await persister.Load(ct);
			}
			catch (OperationCanceledException) when (ct.IsCancellationRequested)
			{
				throw;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Could not load the persisted {0}, using the default value: {1}", typeof(T).Name, ex);
				return default(T);
			}
		}
	}
}
