/*
 * Holds one discover section and loads that section's users from the discover business service,
 * using the section's Url, into the "Items" property. It also offers a "ShowProfile" command that
 * opens a user's profile by that user's SafeUsername. Equality and hashing compare only the
 * section's Id, Title, ListType and Url, so two instances built from sections matching on those
 * four values are equal.
 */
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Content.Discover
{
	public class DiscoverSectionUsersViewModel : ViewModelBase
	{
		public DiscoverSectionUsersViewModel(DiscoverSectionData section)
		{
			Section = section.Validation().NotNull("section");

			this.Build(b => 
				b.Properties(pb => pb
					.AttachViewActivityCommands()
					.AttachAvvm<UsersData>("Items", ab => ab
							.Execute(GetUsers)
							.NoCache()
							.RefreshAfterNetworkLoss())
					.AttachUserCommand<UserData>("ShowProfile", (user, ct) => this.Activities().ShowProfile(ct, user.SafeUsername))));
		}

		public DiscoverSectionData Section { get; }

		private Task<UsersData> GetUsers(CancellationToken ct) => this.BusinessServices().Discover.GetSectionUsers(ct, Section.Url);

		/// <summary>
		/// Equals and GetHashCode both read this one list, which keeps them consistent with each
		/// other; adding or removing a field here changes both at once.
		/// </summary>
		private static readonly Func<DiscoverSectionUsersViewModel, IEnumerable<object>> Fields = obj => new object[] 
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
