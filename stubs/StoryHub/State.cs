// Part of the stand-in for the story server: the in-memory state and the rules that change it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace StoryHub
{
	/// <summary>Everything the server knows. Every request runs under a lock on the one instance.</summary>
	public sealed partial class State
	{
		public readonly List<Language> Languages = new List<Language>();
		public readonly List<Category> Categories = new List<Category>();
		public readonly List<DiscoverSection> Sections = new List<DiscoverSection>();
		public readonly Dictionary<string, User> Users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<int, Story> Stories = new Dictionary<int, Story>();
		public readonly Dictionary<int, Part> Parts = new Dictionary<int, Part>();
		public readonly Dictionary<int, ReadingList> Lists = new Dictionary<int, ReadingList>();
		public readonly Dictionary<int, Comment> Comments = new Dictionary<int, Comment>();
		public readonly Dictionary<int, BoardMessage> Board = new Dictionary<int, BoardMessage>();
		public readonly List<PrivateMessage> PrivateMessages = new List<PrivateMessage>();
		public readonly Dictionary<(string Owner, string Other), ThreadState> Threads = new Dictionary<(string, string), ThreadState>();
		public readonly List<Event> Events = new List<Event>();
		public readonly List<Video> Videos = new List<Video>();
		public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
		public readonly Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>();
		public readonly List<JsonNode> Tickets = new List<JsonNode>();
		public readonly List<JsonNode> AnalyticsEvents = new List<JsonNode>();
		public JsonNode SupportTree = new JsonObject();
		public byte[] PlaceholderImage = Array.Empty<byte>();

		int nextUserId = 1, nextStoryId = 1, nextPartId = 1, nextListId = 1, nextCommentId = 1, nextMessageId = 1;
		long nextEventId = 1, lastTimestamp;

		public const string SessionCookie = "storyhub_session";

		// ---- identifiers -------------------------------------------------------------------------------------

		public int NewUserId() => nextUserId++;
		public int NewStoryId() => nextStoryId++;
		public int NewPartId() => nextPartId++;
		public int NewListId() => nextListId++;
		public int NewCommentId() => nextCommentId++;
		public int NewMessageId() => nextMessageId++;

		/// <summary>Seeded records carry their own ids; later ones continue above them.</summary>
		public void Reserve(int userId = 0, int storyId = 0, int partId = 0, int listId = 0)
		{
			nextUserId = Math.Max(nextUserId, userId + 1);
			nextStoryId = Math.Max(nextStoryId, storyId + 1);
			nextPartId = Math.Max(nextPartId, partId + 1);
			nextListId = Math.Max(nextListId, listId + 1);
		}

		/// <summary>A rising library-sync timestamp (milliseconds since 1970, never repeated).</summary>
		public long NewTimestamp()
		{
			var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			lastTimestamp = Math.Max(now, lastTimestamp + 1);
			return lastTimestamp;
		}

		public long CurrentTimestamp => lastTimestamp == 0 ? NewTimestamp() : lastTimestamp;

		// ---- passwords and sessions ----------------------------------------------------------------------------

		public static (string Salt, string Hash) HashPassword(string password, string salt = null)
		{
			var saltBytes = salt == null ? RandomNumberGenerator.GetBytes(16) : Convert.FromBase64String(salt);
			var hash = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password ?? ""), saltBytes, 10000, HashAlgorithmName.SHA256, 32);
			return (Convert.ToBase64String(saltBytes), Convert.ToBase64String(hash));
		}

		public static bool CheckPassword(User u, string password)
		{
			if (u.PasswordHash == null || password == null) return false;
			var h = HashPassword(password, u.PasswordSalt).Hash;
			return CryptographicOperations.FixedTimeEquals(Convert.FromBase64String(h), Convert.FromBase64String(u.PasswordHash));
		}

		public static void SetPassword(User u, string password) => (u.PasswordSalt, u.PasswordHash) = HashPassword(password);

		public Session OpenSession(User u)
		{
			var s = new Session { Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant(), Username = u.Username };
			Sessions[s.Token] = s;
			return s;
		}

		public User SessionUser(string token)
		{
			if (string.IsNullOrEmpty(token) || !Sessions.TryGetValue(token, out var s)) return null;
			return FindUser(s.Username);
		}

		// ---- look-ups -----------------------------------------------------------------------------------------

		public User FindUser(string nameOrId)
		{
			if (string.IsNullOrEmpty(nameOrId)) return null;
			if (Users.TryGetValue(nameOrId, out var u)) return u;
			return int.TryParse(nameOrId, out var id) ? Users.Values.FirstOrDefault(x => x.Id == id) : null;
		}

		public User FindByEmail(string email) =>
			string.IsNullOrEmpty(email) ? null : Users.Values.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));

		public Story FindStory(string id) =>
			int.TryParse(id, out var n) && Stories.TryGetValue(n, out var s) && !s.Deleted ? s : null;

		public Part FindPart(string id) =>
			int.TryParse(id, out var n) && Parts.TryGetValue(n, out var p) && FindStory(p.StoryId.ToString()) != null ? p : null;

		public ReadingList FindList(string id) => int.TryParse(id, out var n) && Lists.TryGetValue(n, out var l) ? l : null;

		public IEnumerable<Part> PartsOf(Story s, bool drafts) =>
			s.PartIds.Select(id => Parts.TryGetValue(id, out var p) ? p : null).Where(p => p != null && (drafts || !p.Draft));

		public bool IsPublished(Story s) => !s.Deleted && PartsOf(s, false).Any();

		public IEnumerable<Story> PublishedStories => Stories.Values.Where(IsPublished);

		public Story StoryOfPart(Part p) => Stories.TryGetValue(p.StoryId, out var s) ? s : null;

		public int VotesOf(Story s) => PartsOf(s, false).Sum(p => p.Votes.Count);

		public int ReadsOf(Story s) => s.ReadCount + PartsOf(s, false).Sum(p => p.ReadCount);

		public int CommentsOfPart(Part p) => Comments.Values.Count(c => c.PartId == p.Id);

		public int CommentsOf(Story s) => PartsOf(s, false).Sum(CommentsOfPart);

		public IEnumerable<User> FollowersOf(User u) => Users.Values.Where(x => x.Following.Contains(u.Username));

		public static IEnumerable<int> ParseIds(string joined) =>
			(joined ?? "").Replace("%2C", ",", StringComparison.OrdinalIgnoreCase).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
				.Select(x => int.TryParse(x, out var n) ? n : -1);

		// ---- events -------------------------------------------------------------------------------------------

		public Event AddEvent(string type, string actor, string recipient = null, int? story = null, int? part = null, int? comment = null, int? message = null, int? list = null, string followed = null)
		{
			var e = new Event { Id = nextEventId++, Type = type, Actor = actor, Recipient = recipient, StoryId = story, PartId = part, CommentId = comment, MessageId = message, ListId = list, Followed = followed };
			Events.Add(e);
			return e;
		}

		bool IsBroadcast(Event e) => e.MessageId.HasValue && Board.TryGetValue(e.MessageId.Value, out var m) && m.Broadcast;

		bool OnBoardOf(Event e, User u) => e.MessageId.HasValue && Board.TryGetValue(e.MessageId.Value, out var m) && m.Board == u.Username;

		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

		/// <summary>Events about the user: addressed to them, uploads and broadcasts by people they follow.</summary>
		public IEnumerable<Event> NotificationsOf(User u) =>
			Events.Where(e => !e.Private && !Same(e.Actor, u.Username) && !u.Ignoring.Contains(e.Actor ?? "")
				&& (Same(e.Recipient, u.Username)
					|| (e.Type == "Upload" && u.Following.Contains(e.Actor))
					|| (e.Type == "Message" && e.Recipient == null && IsBroadcast(e) && u.Following.Contains(e.Actor))))
				.OrderByDescending(e => e.Id);

		/// <summary>What the people the user follows did in public.</summary>
		public IEnumerable<Event> FeedOf(User u) =>
			Events.Where(e => !e.Private && e.Actor != null && u.Following.Contains(e.Actor) && !u.Ignoring.Contains(e.Actor)
				&& (e.Type is "Upload" or "Library" or "Vote" or "Follow" or "Comment" || (e.Type == "Message" && (e.Recipient != null || IsBroadcast(e)))))
				.OrderByDescending(e => e.Id);

		/// <summary>The user's own doings (uploads, list events, follows, votes) and the posts on their board.</summary>
		public IEnumerable<Event> ActivityOf(User u) =>
			Events.Where(e => !e.Private
				&& ((Same(e.Actor, u.Username) && e.Type is "Upload" or "Library" or "Follow" or "Vote" or "Message")
					|| (e.Type == "Message" && OnBoardOf(e, u))))
				.OrderByDescending(e => e.Id);

		// ---- library -------------------------------------------------------------------------------------------

		public void RecordChange(User u, int storyId, string op, int? partId = null, double? position = null)
		{
			u.Changes.Add(new LibraryChange { Timestamp = NewTimestamp(), StoryId = storyId, Op = op, PartId = partId, Position = position, Date = DateTime.UtcNow });
		}

		public void RemoveStoryEverywhere(int storyId)
		{
			foreach (var u in Users.Values)
			{
				if (u.Library.RemoveAll(x => x.StoryId == storyId) > 0) RecordChange(u, storyId, "REMOVE");
				u.Archive.RemoveAll(x => x.StoryId == storyId);
			}
			foreach (var l in Lists.Values) l.StoryIds.RemoveAll(x => x == storyId);
		}

		// ---- search --------------------------------------------------------------------------------------------

		public static IEnumerable<string> Words(string text) =>
			Regex.Split((text ?? "").ToLowerInvariant(), @"[^\p{L}\p{N}#_-]+").Where(w => w.Length > 0);

		/// <summary>Published stories matching the words (all must match title, description, tags, author or
		/// category) and the #tags (each must be one of the story's tags).</summary>
		public IEnumerable<Story> SearchStories(string query)
		{
			var words = Words(query).ToList();
			var tags = words.Where(w => w.StartsWith('#')).Select(w => w.TrimStart('#')).Where(w => w.Length > 0).ToList();
			var plain = words.Where(w => !w.StartsWith('#')).ToList();
			return PublishedStories.Where(s =>
			{
				if (tags.Any(t => !s.Tags.Contains(t, StringComparer.OrdinalIgnoreCase))) return false;
				if (plain.Count == 0) return true;
				var cat = Categories.FirstOrDefault(c => c.Id == s.Category.ToString())?.Name;
				var hay = Words(string.Join(' ', s.Title, s.Description, string.Join(' ', s.Tags), s.Owner, cat)).ToHashSet();
				return plain.All(w => hay.Contains(w) || hay.Any(h => h.StartsWith(w)));
			});
		}

		public IEnumerable<Story> FilterStories(IEnumerable<Story> stories, string filter, User viewer)
		{
			switch ((filter ?? "").ToLowerInvariant())
			{
				case "hot": return stories.OrderByDescending(s => ReadsOf(s) + 10 * VotesOf(s)).ThenByDescending(s => s.ModifyDate);
				case "new": return stories.OrderByDescending(s => PartsOf(s, false).Min(p => p.PublishDate ?? p.CreateDate));
				case "featured": return stories.OrderByDescending(VotesOf).ThenByDescending(ReadsOf);
				case "recommended":
					var inLibrary = viewer?.Library.Select(x => x.StoryId).ToHashSet() ?? new HashSet<int>();
					var likedCategories = viewer == null ? new HashSet<int>() : viewer.Library.Select(x => Stories.TryGetValue(x.StoryId, out var st) ? st.Category : -1).ToHashSet();
					return stories.Where(s => !inLibrary.Contains(s.Id) && s.Owner != viewer?.Username)
						.OrderByDescending(s => likedCategories.Contains(s.Category)).ThenByDescending(VotesOf);
				case "undiscovered": return stories.OrderBy(ReadsOf).ThenByDescending(s => s.ModifyDate);
				case "complete": return stories.Where(s => s.Completed).OrderByDescending(VotesOf);
				default: return stories.OrderByDescending(s => s.ModifyDate);
			}
		}

		public IEnumerable<(string Tag, int Count)> TagCounts(IEnumerable<Story> stories) =>
			stories.SelectMany(s => s.Tags.Select(t => t.ToLowerInvariant())).GroupBy(t => t)
				.Select(g => (g.Key, g.Count())).OrderByDescending(x => x.Item2).ThenBy(x => x.Key);

		// ---- story text ------------------------------------------------------------------------------------------

		/// <summary>Gives every paragraph a data-p-id (kept when it has one), as the reader expects.</summary>
		public static string NumberParagraphs(string html)
		{
			var used = new HashSet<string>();
			return Regex.Replace(html ?? "", @"<p(\s[^>]*)?>(.*?)</p>", m =>
			{
				var attrs = m.Groups[1].Value;
				var idMatch = Regex.Match(attrs, "data-p-id=\"([^\"]*)\"");
				var id = idMatch.Success ? idMatch.Groups[1].Value : "";
				if (id.Length == 0 || !used.Add(id))
				{
					var baseId = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(m.Groups[2].Value))).Substring(0, 8).ToLowerInvariant();
					id = baseId;
					for (var i = 1; !used.Add(id); i++) id = baseId + "-" + i;
					attrs = idMatch.Success ? attrs.Replace(idMatch.Value, "data-p-id=\"" + id + "\"") : " data-p-id=\"" + id + "\"" + attrs;
				}
				return "<p" + attrs + ">" + m.Groups[2].Value + "</p>";
			}, RegexOptions.Singleline | RegexOptions.IgnoreCase);
		}

		/// <summary>The paragraph's plain text (for highlighted_text of inline comments).</summary>
		public static string ParagraphText(string html, string paragraphId)
		{
			var m = Regex.Match(html ?? "", "<p[^>]*data-p-id=\"" + Regex.Escape(paragraphId ?? "") + "\"[^>]*>(.*?)</p>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return m.Success ? System.Net.WebUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")) : null;
		}

		public static int TextLength(string html) => System.Net.WebUtility.HtmlDecode(Regex.Replace(html ?? "", "<[^>]+>", "")).Length;

		public static string TextHash(string html) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(html ?? ""))).ToLowerInvariant();
	}
}
