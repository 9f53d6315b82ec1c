/*
 * Shows one discover section's categories as an "Items" property, with the view's activity
 * commands attached. The property loads its value asynchronously through the Discover business
 * service, using the section's Url, and has the NoCache option set. Two instances compare equal
 * when the section's Id, Title, ListType and Url all match.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Content.Discover
{
	public class DiscoverSectionCategoriesViewModel : ViewModelBase
	{
		public DiscoverSectionData Section { get; }

		public DiscoverSectionCategoriesViewModel(DiscoverSectionData section)
		{
			Section = section;

			this.Build(b => b
				.Properties(pb => pb
					.AttachViewActivityCommands()
					.AttachAvvm<CategoryData[]>("Items", ab => ab
						.Execute(GetCategories)
						.NoCache()
					)
				)
			);
		}

		/// <summary>
		/// The token passed in by the "Items" property is forwarded, so the request runs under the
		/// property's own cancellation.
		/// </summary>
		private Task<CategoryData[]> GetCategories(CancellationToken ct) => this.BusinessServices().Discover.GetSectionCategories(ct, Section.Url);

		/// <summary>
		/// The Equals and GetHashCode overrides below both use this list, so any field added here
		/// affects both.
		/// </summary>
		private static readonly Func<DiscoverSectionCategoriesViewModel, IEnumerable<object>> Fields = obj => new object[]
		{
			obj.Section.Id,
			obj.Section.Title,
			obj.Section.ListType,
			obj.Section.Url
		};

		public override int GetHashCode() => this.Equality().GetHashCode(Fields);
		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);
	}
}
