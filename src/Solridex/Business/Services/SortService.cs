/*
 * Holds the library's sort category in one subject, seeded with None, so callers can read it, set
 * it and observe changes as value-less notifications. Disposing the service also disposes that
 * subject through the composite.
 */
namespace Solridex.Business.Services
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Reactive;
	using System.Reactive.Subjects;
	using System.Reactive.Linq;
	using System.Reactive.Concurrency;
	using System.Reactive.Threading.Tasks;
	using System.Reactive.Disposables;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Observables;
	using Solridex.Business.Contracts;
	using Solridex.Business.Entities;

	public class SortService : ISortService , IDisposable
	{
		#region Fields and Properties

		/// <summary>
		/// Single store for the category: writes go through OnNext, and reads and change
		/// notifications both subscribe to it.
		/// </summary>
		private readonly ISubject<SortCategory> _librarySortCategorySubject;

		// Composite Disposable

		private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

		// IDisposable

		private bool _isDisposed;

		#endregion

		#region Constructors

		public SortService(IScheduler scheduler)
		{
			// Adding it to _subscriptions means Dispose(true) tears it down together with the
			// composite.
			_librarySortCategorySubject = new ReplayOneSubject<SortCategory>(scheduler, default(ReplayOneSubjectMode))
				.DisposeWith(_subscriptions);

			// Seeds None before any caller sets a category.
			_librarySortCategorySubject.OnNext(SortCategory.None);
		}

		#endregion

		// #########################
		// INTERFACE IMPLEMENTATIONS
		// #########################

		#region Implementation of ISortService

		public IObservable<Unit> GetAndObserveLibrarySortCategoryChanged()
		{
			// Observers get only a Unit per emission, so they must read the category separately.
			return _librarySortCategorySubject.SelectUnit();
		}

		public async Task<SortCategory> GetLibrarySortCategory(CancellationToken ct)
		{
			// Awaits the first value the subject yields; ct can cancel the wait.
			var librarySortedCategory = await _librarySortCategorySubject.FirstAsync(ct);

			return librarySortedCategory;
		}

		public async Task SetLibrarySortCategory(CancellationToken ct, SortCategory category)
		{
			// Pushes the category synchronously; the returned task is already complete by the time
			// OnNext returns.
			_librarySortCategorySubject.OnNext(category);
		}

		#endregion
	
		#region Implementation of IDisposable

		/// <summary>
		///     Dispose the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		///     Dispose the object.
		/// </summary>
		/// <param name="disposing">Determines if <see cref="Dispose()" /> is being called explicitly or implicitly.</param>
		public virtual void Dispose(bool disposing)
		{
			// Makes repeated Dispose calls do nothing.
			if (_isDisposed)
			{
				return;
			}

			if (disposing)
			{
				// Skipped on the finalizer path, where other managed objects may already have been
				// finalized.
				_subscriptions.Dispose();
			}

			_isDisposed = true;
		}

		/// <summary>
		///     Dispose the object on finalization.
		/// </summary>
		~SortService()
		{
			// Passing false means only the disposed flag is set.
			Dispose(false);
		}

		#endregion
	}
}
