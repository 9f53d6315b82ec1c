/*
 * Wraps a FeedData item with its parent view model and the user the feed targets. Equality and
 * hashing look only at the feed content. Two wrappers with the same content therefore count as
 * equal even when their parent or target user differs.
 */
using System;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Feed
{
	[Bindable, Immutable]
	public class ParentedFeedItem : ApplicationFramework.Presentation.ParentedItem<FeedData, ViewModelBase>, IFeedItem
	{
		public ParentedFeedItem(FeedData feedItem, ViewModelBase parentVm, UserIdentityInfo user) : base(feedItem, parentVm)
		{
			TargetUser = user;
		}

		public FeedData Content => Item;
		public UserIdentityInfo TargetUser { get; }

		private static readonly Func<ParentedFeedItem, object[]> Fields = obj => new object[] { obj.Content };
		/// <summary>
		/// A null Content gives a hash of 0 rather than throwing.
		/// </summary>
		public override int GetHashCode() => Content?.GetHashCode() ?? 0;
		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);
	}
}
