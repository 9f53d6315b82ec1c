/*
 * Contract to read, set and observe the library sort category. The change stream carries no value,
 * so the category is read again with GetLibrarySortCategory.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface ISortService {
        Task<SortCategory> GetLibrarySortCategory(CancellationToken ct);
        IObservable<Unit> GetAndObserveLibrarySortCategoryChanged();
        Task SetLibrarySortCategory(CancellationToken ct, SortCategory sortCategory);
    }
}
