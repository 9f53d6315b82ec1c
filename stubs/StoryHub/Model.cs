// Part of the stand-in for the story server: the records its in-memory state is made of.
using System;
using System.Collections.Generic;

namespace StoryHub
{
	public sealed class Language { public string Id, Name, NameEnglish, Locale, Code; }

	public sealed class Category { public string Id, Name, NameEnglish; public List<string> Roles = new List<string>(); }

	public sealed class User
	{
		public int Id;
		public string Username, Name, Email, Description = "", Status = "", Location = "", Website = "", Gender = "", Locale = "en_US", Birthdate;
		public string LanguageId = "1";
		public string PasswordSalt, PasswordHash, FacebookToken;
		public string AvatarImage, BackgroundImage;
		public bool ShowName = true, ShowAge, AppearOffline, EmailVerified;
		public DateTime CreateDate = DateTime.UtcNow, ModifyDate = DateTime.UtcNow;
		public HashSet<string> Following = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public HashSet<string> Ignoring = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public List<LibraryEntry> Library = new List<LibraryEntry>();
		public List<LibraryEntry> Archive = new List<LibraryEntry>();
		public List<LibraryChange> Changes = new List<LibraryChange>();
		public Dictionary<int, ReadingPosition> Positions = new Dictionary<int, ReadingPosition>();
		public long NotificationsReadUpTo;
	}

	public sealed class LibraryEntry { public int StoryId; public DateTime DateAdded; }

	public sealed class LibraryChange { public long Timestamp; public int StoryId; public string Op; public int? PartId; public double? Position; public DateTime Date; }

	public sealed class ReadingPosition { public int PartId; public double Position; public DateTime LastRead; }

	public sealed class Story
	{
		public int Id;
		public string Title, Owner, Description = "", LanguageId = "1", CoverImage;
		public int Category, Copyright;
		public bool Mature, Completed, Deleted;
		public List<string> Tags = new List<string>();
		public List<int> PartIds = new List<int>();
		public DateTime CreateDate = DateTime.UtcNow, ModifyDate = DateTime.UtcNow, CoverDate = DateTime.UtcNow;
		public int ReadCount;
	}

	public sealed class Part
	{
		public int Id, StoryId, ReadCount;
		public string Title = "", Text = "", PhotoUrl = "", VideoId = "";
		public bool Draft = true;
		public DateTime CreateDate = DateTime.UtcNow, ModifyDate = DateTime.UtcNow;
		public DateTime? PublishDate;
		public HashSet<string> Votes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	}

	public sealed class ReadingList { public int Id; public string Name, Owner; public bool Featured; public List<int> StoryIds = new List<int>(); }

	public sealed class Comment
	{
		public int Id, PartId, StartPosition, EndPosition;
		public int? ParentId;
		public string ParagraphId, Body, Author, HighlightedText;
		public DateTime CreateDate = DateTime.UtcNow;
	}

	public sealed class BoardMessage
	{
		public int Id;
		public int? ParentId;
		public string Board, From, Body;
		public bool Broadcast;
		public DateTime CreateDate = DateTime.UtcNow;
	}

	public sealed class PrivateMessage { public int Id; public string From, To, Body; public DateTime CreateDate = DateTime.UtcNow; }

	/// <summary>One side of a private conversation: what the owner has read and deleted.</summary>
	public sealed class ThreadState { public int ReadUpTo, DeletedUpTo; }

	/// <summary>Something that happened: read as notifications, feeds and activity.</summary>
	public sealed class Event
	{
		public long Id;
		public string Type, Actor, Recipient, Followed;
		public int? StoryId, PartId, CommentId, MessageId, ListId;
		public bool Private;
		public DateTime Date = DateTime.UtcNow;
	}

	public sealed class Video { public string VideoId, Title, Description, ChannelId, ChannelTitle, PublishedAt; }

	public sealed class Session { public string Token, Username; public DateTime Created = DateTime.UtcNow; }

	public sealed class DiscoverSection
	{
		public string Id, Title, Subtitle, ListType = "stories", Filter, Tag, CategoryId;
		public bool Featured;
	}
}
