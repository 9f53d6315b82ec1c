using velneNex.Umbrella.Builder;
using System;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Threading;
using SysReactiveLinq = System.Reactive.Linq;
#if !W8
using System.Threading.Tasks;
#endif

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.
	VirtualSource.LinearPaging.BasicSource
{
	/// <summary>
	/// A flat linear paged builder where every page has a fixed size
	/// </summary>
	public interface IBasicSourceBuilder<TItem>
		: IBuilder<IAsyncPagedSourceBuilder<TItem>>
	{
		/// <summary>
		/// A delegate called to fetch data from a DataSource
		/// </summary>
		Func<CancellationToken, int, Task<TItem[]>> PageSelector { get; set; }

		/// <summary>
		/// Number of item to be read in each page fetched
		/// </summary>
		int PageSize { get; set; }

		/// <summary>
		/// Determining if the fetching should stop on the first emtpy page
		/// or only on the last empty page.
		/// </summary>
		bool ShouldStopOnEmptyPageOnly { get; set; }
	}
}
