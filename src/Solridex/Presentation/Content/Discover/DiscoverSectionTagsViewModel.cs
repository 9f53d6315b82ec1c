/*
 * Shows a discover section as a list of tags: the child tag list view model gets its tags through
 * GetTags, which asks the story service for the tags at this section's URL.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Presentation.Content.Search;
using Solridex.Presentation.Extensions;
using System.Collections.Generic;
using System;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Discover
{
	public partial class DiscoverSectionTagsViewModel : ViewModelBase
	{
		private readonly DiscoverSectionData _section;

		public DiscoverSectionTagsViewModel(DiscoverSectionData section)
		{
			_section = section;

			// GetTags is passed as a delegate, not called here, so the request runs only when the
			// child list invokes it, with the token that list supplies.
			Build(b => b
				.Children(cb => cb
					.Add("CategoryTagListContent", () => new CategoryTagListViewModel(new FuncAsync<TagItem[]>(GetTags)))
				)
			);
		}

		public async Task<TagItem[]> GetTags(CancellationToken ct)
		{
			// The service's result is passed on as it is, null included; nothing here checks or
			// filters it.
			return await this.BusinessServices().Story.GetTags(ct, _section.Url);
		}

		/// <summary>
		/// Equality rests on the section object itself, so it follows however DiscoverSectionData
		/// defines equality.
		/// </summary>
		private static readonly Func<DiscoverSectionTagsViewModel, IEnumerable<object>> Fields =
			obj => new object[] { obj._section };
		public override int GetHashCode() => this.Equality().GetHashCode(Fields);
		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);
	}
}
