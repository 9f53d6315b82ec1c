using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Builder;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging.BasicSource
{
	/// <summary>
	/// Builds a page source from a page-number query and a fixed page size.
	/// </summary>
	internal class BasicSourceBuilder<TItem> : IBasicSourceBuilder<TItem>
	{
		private readonly BuilderContext<IAsyncPagedSourceBuilder<TItem>> _context;

		public BasicSourceBuilder(IAsyncPagedSourceBuilder<TItem> owner)
		{
			this._context = BuilderContext.Create(owner);
		}
		#region public int PageSize
		public int PageSize { get; set; }
		#endregion

		#region public bool ShouldStopOnEmptyPageOnly
		public bool ShouldStopOnEmptyPageOnly { get; set; }
		#endregion

		#region public Func<CancellationToken, int, Task<TItem[]>> PageSelector
		public Func<CancellationToken, int, Task<TItem[]>> PageSelector { get; set; }
		#endregion

		public IAsyncPagedSourceBuilder<TItem> Owner => this._context.Owner;

		public void AppendBuild(Action action)
		{
			this._context.AppendBuildDependency(action);
		}

		public void Build()
		{
			this.Owner.Source = async (ct, s) =>
			{
				// With no selector yet, loading starts at page 0 with the configured size.
				var nextPage = s as BasicPageSelector ?? new BasicPageSelector(0, this.PageSize, true, false);

				var items = await this.PageSelector(ct, nextPage.Page);

				// this check could allow the end of infinite scroll when
				// a page load doesn't return a full page of data for some reason. it seems
				// counter-intuitive for the provided select to set page's next to true
				// and then return a null array or an empty page
				var more = this.ShouldStopOnEmptyPageOnly
					? items != null && items.Length != 0
					: items != null && items.Length >= this.PageSize;

				// Advances the page number by one and records whether another page should be
				// requested.
				return Tuple.Create((IPageSelector)nextPage.WithPageAndNext(nextPage.Page + 1, more), items);
			};

			this._context.BuildDependencies();
		}
	}
}
