/*
 * Shows one discover section as a paged list of stories, exposed as the "Items" property with
 * linear paging. Each page fetch reads its URL from a replay-one subject. The subject is seeded
 * with the section URL, and every successful fetch pushes the collection's NextUrl into it, so
 * each page picks up where the previous one ended. Equality and hashing use only the section's
 * fields.
 */
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System;
using velneNex.Umbrella.Observables;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Discover
{
	public partial class DiscoverSectionStoriesViewModel : ViewModelBase
	{
		public DiscoverSectionData Section { get; }

		public DiscoverSectionStoriesViewModel(DiscoverSectionData section)
		{
			Section = section;
			// Holds only the most recent page URL and replays it to each FirstAsync call; it is
			// disposed along with Subscriptions.
			var pageUrlSubject = new ReplayOneSubject<string>(Schedulers.Default, default(ReplayOneSubjectMode)).DisposeWith(Subscriptions);
			pageUrlSubject.OnNext(Section.Url);

			Build(b => b
				.Properties(pb => pb
					.AttachViewActivityCommands()
					.AttachAvvmWithLinearPaging("Items", (ct, pageNumber) => GetStories(ct, pageNumber, pageUrlSubject), 1, 10, builder => builder
						.NoCache()
						.ClearOnRemove()
						.RefreshAfterNetworkLoss()
					)
				)
			);
		}

		private async Task<StoryData[]> GetStories(CancellationToken ct, int pageNumber, ISubject<string> pageUrlSubject)
		{
			// Page number 0 always uses Section.Url rather than the subject, so a reload restarts
			// from the section's first URL even after the subject has moved on.
			var url = pageNumber == 0 ? Section.Url : await pageUrlSubject.FirstAsync(ct);
			// A missing or whitespace-only URL, meaning there is no next page, returns an empty
			// array without calling the service.
			if (url.HasValueTrimmed())
			{
				var collection = await this.BusinessServices().Discover.GetSectionStories(ct, url);
				if (collection != null)
				{
					// Must come before returning so the next page request reads this NextUrl.
					pageUrlSubject.OnNext(collection.NextUrl);
					return collection.Stories;
				}
			}

			return new StoryData[] { };
		}

		/// <summary>
		/// Two instances for the same section (same Id, Title, ListType and Url) compare equal,
		/// whatever items they have loaded.
		/// </summary>
		private static readonly Func<DiscoverSectionStoriesViewModel, IEnumerable<object>> Fields =
			obj => new object[] { obj.Section.Id, obj.Section.Title, obj.Section.ListType, obj.Section.Url };
		public override int GetHashCode() => this.Equality().GetHashCode(Fields);
		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);
	}
}
