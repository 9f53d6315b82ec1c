using velneNex.Umbrella.Builder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
#if !W8
using System.Threading.Tasks;
#endif
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveLinq = System.Reactive.Linq;
using System.Threading;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.
	LinearPaging
{
	/// <summary>
	/// A typed source builder for <see cref="IAsyncValueViewModelBuilder{TSource,TResult}"/>,
	/// supporting only page count for pagination.
	/// </summary>
	public interface IAsyncPagedSourceBuilder<TItem>
		: IBuilder<IAsyncValueViewModelBuilder<IEnumerable<TItem>, TItem>>,
			IBuilder
	{
		/// <summary>
		/// Delegate used to fetch into a source
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<CancellationToken, IPageSelector, Task<Tuple<IPageSelector, TItem[]>>> Source { get; set; }

		/// <summary>
		/// List of push sources which update the paged collection.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        IList<IObservable<Action<IPagedCollection<TItem>>>> Pushes { get; }

		/// <summary>
		/// Hard limit used to stop automatic fetching of the next page, based on the
		/// number of loaded items.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		int? ItemLimitValue { get; set; }

		/// <summary>
		/// When <see cref="ItemLimitValue"/> is defined, loading will really stop at the limit
		/// minus the <see cref="PrefetchLimitValue"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		int? PrefetchLimitValue { get; set; }
	}

    /// <summary>
    /// Describes the selection possibilities.
    /// </summary>
    public interface IPageSelector
    {
        /// <summary>
        /// <see langword="true"/> if data is available after the current position in the collection.
        /// </summary>
        bool HasNext { get; }

        /// <summary>
        /// <see langword="true"/> if data is available before the current position in the collection.
        /// </summary>
        bool HasPrevious { get; }
    }
}
