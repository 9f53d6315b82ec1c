/*
 * Models a user as read from JSON, either from a full object or, through UserDataSerializer and
 * the string constructor, from a bare username. Each property is read from the key in its
 * JsonProperty attribute. SafeFullName and SafeUsername fall back to Name when their main field
 * fails HasValueTrimmed. The copy constructor clones a user under a different Id. Equals compares
 * ten identity, profile and follow fields, while the hash uses only Id, which Equals also checks.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	[Bindable]
	[Immutable]
	[InternalsWriteableFrom("Solridex.Support.Serialization")]
	public partial class UserData : ResponseBase, IModuleItem
	{
		#region Properties

		[JsonProperty("username")]
		public string Username { get; internal set; }
		[JsonProperty("name")]
		public string Name { get; internal set; }
		[JsonProperty("fullname")]
		public string FullName { get; internal set; }

		/// <summary>
		/// Chooses FullName when HasValueTrimmed accepts it and Name otherwise; Name itself is not
		/// checked, so the result may still be null or empty.
		/// </summary>
		public string SafeFullName
		{
			get { return FullName.HasValueTrimmed() ? FullName : Name; }
		}


		/// <summary>
		/// Applies the same rule to Username, again falling back to Name and not to FullName.
		/// </summary>
		public string SafeUsername
		{
			get { return Username.HasValueTrimmed() ? Username : Name; }
		}

		[JsonProperty("id")]
		public string Id { get; internal set; }
		[JsonProperty("backgroundColour")]
		public string BackgroundColour { get; internal set; }
		/// <summary>
		/// Read through HtmlDecodeSerizaliser instead of the default string handling, so the stored
		/// text is whatever that deserializer returns.
		/// </summary>
		[JsonProperty("description")]
		[CustomDeserializer(typeof(HtmlDecodeSerizaliser))]
		public string Description { get; internal set; }
		[JsonProperty("status")]
		public string Status { get; internal set; }
		[JsonProperty("avatar")]
		public string Avatar { get; internal set; }
		[JsonProperty("avatarUrl")]
		public string AvatarUrl { get; internal set; }
		[JsonProperty("caption")]
		public string Caption { get; internal set; }
		[JsonProperty("promoted")]
		public bool IsPromoted { get; internal set; }
		/// <summary>
		/// Filled from the JSON key isinternal. The key and the property name differ, so search by
		/// the key when tracing this value.
		/// </summary>
		[JsonProperty("isinternal")]
		public bool IsPrivate { get; internal set; }
		[JsonProperty("backgroundUrl")]
		public string BackgroundUrl { get; internal set; }
		[JsonProperty("follower")]
		public bool IsFollower { get; internal set; }
		[JsonProperty("following")]
		public bool IsFollowing { get; internal set; }
		[JsonProperty("gender")]
		public string Gender { get; internal set; }
		[JsonProperty("language")]
		public string Language { get; internal set; }
		[JsonProperty("locale")]
		public string Locale { get; internal set; }
		/// <summary>
		/// Unlike the dates in StoryData, this is a plain DateTime, so it has no null state to mark
		/// a missing value.
		/// </summary>
		[JsonProperty("createDate")]
		public DateTime CreateDate { get; internal set; }
		[JsonProperty("modifyDate")]
		public DateTime ModifyDate { get; internal set; }
		[JsonProperty("location")]
		public string Location { get; internal set; }
		[JsonProperty("verified")]
		public bool Verified { get; internal set; }
		[JsonProperty("ambassador")]
		public bool Ambassador { get; internal set; }
		[JsonProperty("facebook")]
		public string Facebook { get; internal set; }
		[JsonProperty("twitter")]
		public string Twitter { get; internal set; }
		[JsonProperty("website")]
		public string Website { get; internal set; }
		[JsonProperty("lulu")]
		public string Lulu { get; internal set; }
		[JsonProperty("smashwords")]
		public string Smashwords { get; internal set; }
		[JsonProperty("bubok")]
		public string Bubok { get; internal set; }
		[JsonProperty("votesReceived")]
		public int VotesReceived { get; internal set; }
		[JsonProperty("numWorks")]
		public int NumWorks { get; internal set; }
		[JsonProperty("numStoriesPublished")]
		public int NumStoriesPublished { get; internal set; }
		[JsonProperty("numFollowing")]
		public int NumFollowing { get; internal set; }
		[JsonProperty("numFollowers")]
		public int NumFollowers { get; internal set; }
		[JsonProperty("numMessages")]
		public int NumMessages { get; internal set; }
		[JsonProperty("numLists")]
		public int NumLists { get; internal set; }
		[JsonProperty("verified_email")]
		public string VerifiedEmail { get; internal set; }
		[JsonProperty("preferred_categories")]
		public CategoryData[] PreferredCategories { get; internal set; }
		[JsonProperty("allowCrawler")]
		public bool AllowCrawler { get; internal set; }
		[JsonProperty("deeplink")]
		public string Deeplink { get; internal set; }
		[JsonProperty("birthdate")]
		public DateTimeOffset? Birthdate { get; internal set; }
		[JsonProperty("inbox")]
		public InboxData Inbox { get; internal set; }
		[JsonProperty("notifications")]
		public NotificationsData Notifications { get; internal set; }
		[JsonProperty("connectedServices")]
		public ConnectedServicesData ConnectedServices { get; internal set; }
		[JsonProperty("email")]
		public string Email { get; internal set; }
		[JsonProperty("has_password")]
		public bool HasPassword { get; internal set; }
		[JsonProperty("recommendedTags")]
		public string[] RecommendedTags { get; internal set; }
		[JsonProperty("country")]
		public string Country { get; internal set; }

		#endregion

		#region Initialization

		public UserData()
		{
		}

		/// <summary>
		/// Sets only Username. UserDataSerializer calls this when the user key holds a bare string,
		/// so every other field, Id included, stays at its default and the hash is 0.
		/// </summary>
		public UserData(string userName)
		{
			this.Username = userName;
		}

		/// <summary>
		/// Copies another user under a new Id. Arrays and nested objects are shared with the
		/// source, not duplicated.
		/// </summary>
		public UserData(UserData other, string id)
		{
			// Id comes from the argument and every other property declared here comes from other.
			// Because Equals compares Id, the copy equals its source only if the two Ids match. A
			// null other throws on the first read.
			this.Id = id;
			this.Username = other.Username;
			this.Name = other.Name;
			this.FullName = other.FullName;
			this.BackgroundColour = other.BackgroundColour;
			this.Description = other.Description;
			this.Status = other.Status;
			this.Avatar = other.Avatar;
			this.AvatarUrl = other.AvatarUrl;
			this.Caption = other.Caption;
			this.IsPromoted = other.IsPromoted;
			this.IsPrivate = other.IsPrivate;
			this.BackgroundUrl = other.BackgroundUrl;
			this.IsFollower = other.IsFollower;
			this.IsFollowing = other.IsFollowing;
			this.Gender = other.Gender;
			this.Language = other.Language;
			this.Locale = other.Locale;
			this.CreateDate = other.CreateDate;
			this.ModifyDate = other.ModifyDate;
			this.Location = other.Location;
			this.Verified = other.Verified;
			this.Ambassador = other.Ambassador;
			this.Facebook = other.Facebook;
			this.Twitter = other.Twitter;
			this.Website = other.Website;
			this.Lulu = other.Lulu;
			this.Smashwords = other.Smashwords;
			this.Bubok = other.Bubok;
			this.VotesReceived = other.VotesReceived;
			this.NumStoriesPublished = other.NumStoriesPublished;
			this.NumWorks = other.NumWorks;
			this.NumFollowing = other.NumFollowing;
			this.NumFollowers = other.NumFollowers;
			this.NumMessages = other.NumMessages;
			this.NumLists = other.NumLists;
			this.VerifiedEmail = other.VerifiedEmail;
			this.PreferredCategories = other.PreferredCategories;
			this.AllowCrawler = other.AllowCrawler;
			this.Deeplink = other.Deeplink;
			this.Birthdate = other.Birthdate;
			this.Inbox = other.Inbox;
			this.Notifications = other.Notifications;
			this.ConnectedServices = other.ConnectedServices;
			this.Email = other.Email;
			this.HasPassword = other.HasPassword;
			this.RecommendedTags = other.RecommendedTags;
			this.Country = other.Country;
		}

		#endregion

		/// <summary>
		/// Equals compares these ten values. Properties outside the list, such as Status, NumWorks
		/// or Country, can differ between two users that compare equal.
		/// </summary>
		private static readonly Func<UserData, IEnumerable<object>> Fields = obj => new object[] { obj.Username, obj.Email, obj.Name, obj.Id, obj.Avatar, obj.IsFollower, obj.IsFollowing, obj.NumFollowers, obj.NumFollowing, obj.Description };

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		public override int GetHashCode()
		{
			// Only Id feeds the hash. Equals compares Id too, so users judged equal share a hash,
			// and every user with a null Id lands on 0.
			return this.Id != null ? this.Id.GetHashCode() : 0;
		}


	}
}
