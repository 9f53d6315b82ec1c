// Part of the stand-in for the story server: the state's records written in the JSON shapes the app reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.WebUtilities;

namespace StoryHub
{
	public sealed partial class State
	{
		// ---- paging ----------------------------------------------------------------------------------------------

		/// <summary>One page of items under <paramref name="key"/>, with total and an absolute nextUrl
		/// (the same request with the next offset) while more remain.</summary>
		public static JsonObject Page<T>(Req r, IEnumerable<T> all, Func<T, JsonNode> map, string key, int defaultLimit = 20)
		{
			var list = all.ToList();
			var offset = Math.Max(0, r.Int("offset", 0));
			var limit = r.Int("limit", defaultLimit);
			if (limit <= 0) limit = defaultLimit;
			var page = list.Skip(offset).Take(limit);
			var o = new JsonObject { [key] = Reply.Array(page, map), ["total"] = list.Count };
			o["nextUrl"] = offset + limit < list.Count ? NextUrl(r, offset + limit, limit) : null;
			return o;
		}

		public static string NextUrl(Req r, int offset, int limit)
		{
			var q = r.Http.Request.Query.Where(kv => kv.Key != "offset" && kv.Key != "limit").ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
			q["offset"] = offset.ToString();
			q["limit"] = limit.ToString();
			return QueryHelpers.AddQueryString(r.Base + r.Http.Request.Path.Value, q);
		}

		// ---- images ----------------------------------------------------------------------------------------------

		public static string ImageUrl(Req r, string kind, string key, DateTime? version = null) =>
			r.Base + "/images/" + kind + "/" + Uri.EscapeDataString(key) + (version.HasValue ? "?v=" + version.Value.Ticks : "");

		public string StoryCover(Req r, Story s) => ImageUrl(r, "cover", s.Id.ToString(), s.CoverDate);

		public string Avatar(Req r, User u) => ImageUrl(r, "avatar", u.Username, u.ModifyDate);

		// ---- users -----------------------------------------------------------------------------------------------

		static string GenderWord(string g) => g switch { "M" => "Male", "F" => "Female", "O" => "Other", _ => g ?? "" };

		public JsonObject UserJson(Req r, User u, bool brief = false)
		{
			var viewer = r.Me;
			var self = viewer != null && viewer.Username == u.Username;
			var o = new JsonObject
			{
				["username"] = u.Username,
				["name"] = brief ? u.Username : u.ShowName || self ? u.Name ?? "" : "",
				["fullname"] = u.Name ?? "",
				["id"] = u.Id.ToString(),
				["avatar"] = Avatar(r, u),
				["avatarUrl"] = Avatar(r, u),
				["following"] = viewer != null && viewer.Following.Contains(u.Username),
				["follower"] = viewer != null && u.Following.Contains(viewer.Username),
			};
			if (brief) return o;
			var published = Stories.Values.Where(s => s.Owner == u.Username && IsPublished(s)).ToList();
			o["description"] = u.Description;
			o["status"] = u.Status;
			o["backgroundUrl"] = ImageUrl(r, "background", u.Username, u.ModifyDate);
			o["gender"] = GenderWord(u.Gender);
			o["language"] = u.LanguageId;
			o["locale"] = u.Locale;
			o["createDate"] = Reply.Date(u.CreateDate);
			o["modifyDate"] = Reply.Date(u.ModifyDate);
			o["location"] = u.Location;
			o["website"] = u.Website;
			o["verified"] = false;
			o["ambassador"] = false;
			o["promoted"] = false;
			o["isinternal"] = false;
			o["votesReceived"] = published.Sum(VotesOf);
			o["numWorks"] = published.Count;
			o["numStoriesPublished"] = published.Count;
			o["numFollowing"] = u.Following.Count;
			o["numFollowers"] = FollowersOf(u).Count();
			o["numMessages"] = Board.Values.Count(m => m.Board == u.Username && m.ParentId == null);
			o["numLists"] = Lists.Values.Count(l => l.Owner == u.Username);
			o["allowCrawler"] = true;
			o["deeplink"] = r.Base + "/user/" + Uri.EscapeDataString(u.Username);
			if ((u.ShowAge || self) && !string.IsNullOrEmpty(u.Birthdate)) o["birthdate"] = u.Birthdate;
			if (self)
			{
				o["email"] = u.Email ?? "";
				o["verified_email"] = u.EmailVerified ? "true" : "false";
				o["has_password"] = u.PasswordHash != null;
				o["connectedServices"] = new JsonObject { ["facebook"] = u.FacebookToken != null, ["twitter"] = false };
				var threads = ThreadsOf(u).ToList();
				o["inbox"] = new JsonObject { ["unread"] = threads.Sum(t => t.Unread), ["total"] = threads.Count };
				o["preferred_categories"] = new JsonArray();
				o["recommendedTags"] = Reply.Strings(TagCounts(PublishedStories).Take(5).Select(t => t.Tag));
			}
			return o;
		}

		public JsonObject FromJson(Req r, User u) => u == null ? null : new JsonObject
		{
			["name"] = u.Username,
			["realname"] = u.Name ?? "",
			["avatar"] = Avatar(r, u),
			["isActive"] = true,
		};

		// ---- stories ---------------------------------------------------------------------------------------------

		public JsonObject LanguageJson(string id)
		{
			var l = Languages.FirstOrDefault(x => x.Id == id) ?? Languages.FirstOrDefault();
			return l == null ? null : new JsonObject
			{
				["id"] = l.Id, ["name"] = l.Name, ["nameEnglish"] = l.NameEnglish, ["locale"] = l.Locale, ["code"] = l.Code, ["translated"] = true,
			};
		}

		public static JsonObject CategoryJson(Category c) => new JsonObject
		{
			["id"] = c.Id, ["name"] = c.Name, ["name_english"] = c.NameEnglish, ["roles"] = Reply.Strings(c.Roles),
		};

		public string PartTextUrl(Req r, Part p) => r.Base + "/text/part/" + p.Id + "?v=" + p.ModifyDate.Ticks;

		public JsonObject PartJson(Req r, Part p, int index)
		{
			var s = StoryOfPart(p);
			return new JsonObject
			{
				["id"] = p.Id,
				["title"] = p.Title,
				["index"] = index,
				["url"] = r.Base + "/story/" + p.StoryId + "/part/" + p.Id,
				["rating"] = s != null && s.Mature ? 4 : 1,
				["draft"] = p.Draft,
				["createDate"] = Reply.Date(p.CreateDate),
				["modifyDate"] = Reply.Date(p.ModifyDate),
				["length"] = TextLength(p.Text),
				["videoId"] = p.VideoId ?? "",
				["photoUrl"] = p.PhotoUrl ?? "",
				["commentCount"] = CommentsOfPart(p),
				["voteCount"] = p.Votes.Count,
				["readCount"] = p.ReadCount,
				["voted"] = r.Me != null && p.Votes.Contains(r.Me.Username),
				["deleted"] = false,
				["text_url"] = new JsonObject { ["text"] = PartTextUrl(r, p), ["refresh_token"] = TextHash(p.Text) },
			};
		}

		public JsonObject StoryJson(Req r, Story s, bool drafts = false, bool withParts = true)
		{
			var viewer = r.Me;
			var owner = FindUser(s.Owner);
			var parts = PartsOf(s, drafts && viewer?.Username == s.Owner).ToList();
			var published = PartsOf(s, false).ToList();
			var o = new JsonObject
			{
				["id"] = s.Id.ToString(),
				["title"] = s.Title,
				["createDate"] = Reply.Date(s.CreateDate),
				["modifyDate"] = Reply.Date(s.ModifyDate),
				["voteCount"] = VotesOf(s),
				["readCount"] = ReadsOf(s),
				["commentCount"] = CommentsOf(s),
				["language"] = LanguageJson(s.LanguageId),
				["user"] = owner == null ? JsonValue.Create(s.Owner) : UserJson(r, owner, brief: true),
				["description"] = s.Description,
				["cover"] = StoryCover(r, s),
				["coverUrl"] = StoryCover(r, s),
				["cover_timestamp"] = Reply.Date(s.CoverDate),
				["completed"] = s.Completed,
				["category"] = s.Category,
				["categories"] = new JsonArray(s.Category),
				["tags"] = Reply.Strings(s.Tags),
				["rating"] = s.Mature ? 4 : 1,
				["mature"] = s.Mature,
				["copyright"] = s.Copyright,
				["url"] = r.Base + "/story/" + s.Id,
				["promoted"] = false,
				["deleted"] = false,
				["length"] = parts.Sum(p => TextLength(p.Text)),
				["numParts"] = parts.Count,
				["story_text_url"] = new JsonObject { ["text"] = r.Base + "/text/story/" + s.Id + "?v=" + s.ModifyDate.Ticks, ["refresh_token"] = s.ModifyDate.Ticks.ToString() },
			};
			if (parts.Count > 0) o["firstPartId"] = parts[0].Id;
			if (published.Count > 0)
			{
				o["firstPublishedPart"] = new JsonObject { ["id"] = published[0].Id, ["createDate"] = Reply.Date(published[0].PublishDate ?? published[0].CreateDate) };
				o["lastPublishedPart"] = new JsonObject { ["id"] = published[^1].Id, ["createDate"] = Reply.Date(published[^1].PublishDate ?? published[^1].CreateDate) };
			}
			if (withParts) o["parts"] = new JsonArray(parts.Select((p, i) => (JsonNode)PartJson(r, p, i)).ToArray());
			if (viewer != null)
			{
				if (viewer.Positions.TryGetValue(s.Id, out var pos))
					o["readingPosition"] = new JsonObject { ["partId"] = pos.PartId, ["position"] = pos.Position, ["lastReadDate"] = Reply.Date(pos.LastRead) };
				var entry = viewer.Library.FirstOrDefault(x => x.StoryId == s.Id);
				if (entry != null) o["dateAdded"] = Reply.Date(entry.DateAdded);
			}
			return o;
		}

		public JsonObject TagJson(string tag, int count) => new JsonObject { ["id"] = tag, ["name"] = tag, ["count"] = count };

		// ---- lists -----------------------------------------------------------------------------------------------

		public JsonObject ListJson(Req r, ReadingList l)
		{
			var stories = l.StoryIds.Select(id => FindStory(id.ToString())).Where(s => s != null).ToList();
			var covers = stories.Take(3).Select(s => StoryCover(r, s)).ToList();
			var owner = FindUser(l.Owner);
			return new JsonObject
			{
				["id"] = l.Id.ToString(),
				["name"] = l.Name,
				["user"] = owner == null ? null : UserJson(r, owner, brief: true),
				["numStories"] = stories.Count,
				["sample_covers"] = Reply.Strings(covers),
				["cover"] = covers.FirstOrDefault() ?? "",
				["coverUrl"] = covers.FirstOrDefault() ?? "",
				["background"] = covers.FirstOrDefault() ?? "",
				["tags"] = Reply.Strings(TagCounts(stories).Take(5).Select(t => t.Tag)),
				["featured"] = l.Featured,
				["isFeatured"] = l.Featured,
			};
		}

		// ---- comments and messages ------------------------------------------------------------------------------

		public JsonObject CommentJson(Req r, Comment c)
		{
			var u = FindUser(c.Author);
			var p = Parts.TryGetValue(c.PartId, out var part) ? part : null;
			return new JsonObject
			{
				["id"] = c.Id.ToString(),
				["parentId"] = c.ParentId?.ToString(),
				["body"] = c.Body,
				["user"] = u == null ? null : UserJson(r, u, brief: true),
				["createDate"] = Reply.Date(c.CreateDate),
				["paragraphId"] = c.ParagraphId,
				["paragraph_id"] = c.ParagraphId,
				["highlighted_text"] = c.HighlightedText,
				["startPosition"] = c.StartPosition,
				["endPosition"] = c.EndPosition,
				["isOffensive"] = false,
				["partId"] = c.PartId.ToString(),
				["numReplies"] = Comments.Values.Count(x => x.ParentId == c.Id),
				["isReply"] = c.ParentId != null,
				["author"] = new JsonObject { ["name"] = c.Author, ["avatar"] = u == null ? "" : Avatar(r, u) },
				["deeplink"] = p == null ? null : r.Base + "/story/" + p.StoryId + "/part/" + p.Id + "/comment/" + c.Id,
			};
		}

		public JsonObject BoardMessageJson(Req r, BoardMessage m, bool withReplies = true)
		{
			var replies = Board.Values.Where(x => x.ParentId == m.Id).OrderBy(x => x.Id).ToList();
			var o = new JsonObject
			{
				["id"] = m.Id,
				["body"] = m.Body,
				["createDate"] = Reply.Date(m.CreateDate),
				["from"] = FromJson(r, FindUser(m.From)),
				["to"] = FromJson(r, FindUser(m.Board)),
				["numReplies"] = replies.Count,
				["isReply"] = m.ParentId != null,
				["parentId"] = m.ParentId,
				["broadcast"] = m.Broadcast,
				["unread"] = false,
				["url"] = r.Base + "/v4/messages/" + (m.ParentId ?? m.Id),
			};
			if (withReplies)
				o["latestReplies"] = Reply.Array(replies.TakeLast(3), x => new JsonObject
				{
					["id"] = x.Id, ["body"] = x.Body, ["createDate"] = Reply.Date(x.CreateDate), ["from"] = FromJson(r, FindUser(x.From)),
					["numReplies"] = 0, ["isReply"] = true, ["parentId"] = m.Id, ["isOffensive"] = 0,
				});
			return o;
		}

		public JsonObject PrivateMessageJson(Req r, PrivateMessage m, bool unread) => new JsonObject
		{
			["id"] = m.Id,
			["body"] = m.Body,
			["createDate"] = Reply.Date(m.CreateDate),
			["from"] = FromJson(r, FindUser(m.From)),
			["to"] = FromJson(r, FindUser(m.To)),
			["numReplies"] = 0,
			["isReply"] = false,
			["broadcast"] = false,
			["unread"] = unread,
		};

		public ThreadState Thread(string owner, string other)
		{
			var key = (owner.ToLowerInvariant(), other.ToLowerInvariant());
			if (!Threads.TryGetValue(key, out var t)) Threads[key] = t = new ThreadState();
			return t;
		}

		/// <summary>The user's conversations that still hold a message, newest first.</summary>
		public IEnumerable<(string Other, PrivateMessage Recent, int Unread)> ThreadsOf(User u)
		{
			return PrivateMessages.Where(m => m.From.Equals(u.Username, StringComparison.OrdinalIgnoreCase) || m.To.Equals(u.Username, StringComparison.OrdinalIgnoreCase))
				.GroupBy(m => (m.From.Equals(u.Username, StringComparison.OrdinalIgnoreCase) ? m.To : m.From).ToLowerInvariant())
				.Select(g =>
				{
					var t = Thread(u.Username, g.Key);
					var visible = g.Where(m => m.Id > t.DeletedUpTo).ToList();
					var unread = visible.Count(m => m.Id > t.ReadUpTo && !m.From.Equals(u.Username, StringComparison.OrdinalIgnoreCase));
					return (Other: FindUser(g.Key)?.Username ?? g.Key, Recent: visible.LastOrDefault(), Unread: unread);
				})
				.Where(x => x.Recent != null)
				.OrderByDescending(x => x.Recent.Id);
		}

		// ---- events ----------------------------------------------------------------------------------------------

		public JsonObject EventJson(Req r, Event e, bool isRead)
		{
			var data = new JsonObject();
			var actor = FindUser(e.Actor);
			if (actor != null) data["user"] = UserJson(r, actor, brief: true);
			var story = e.StoryId.HasValue ? FindStory(e.StoryId.Value.ToString()) : null;
			if (story != null)
			{
				var so = StoryJson(r, story, withParts: false);
				if (e.PartId.HasValue && Parts.TryGetValue(e.PartId.Value, out var part)) so["part"] = PartJson(r, part, story.PartIds.IndexOf(part.Id));
				data["story"] = so;
			}
			switch (e.Type)
			{
				case "Follow":
					if (actor != null) data["follower"] = UserJson(r, actor, brief: true);
					var followed = FindUser(e.Followed);
					if (followed != null) data["followed"] = UserJson(r, followed, brief: true);
					break;
				case "Vote":
					if (actor != null) data["voter"] = UserJson(r, actor, brief: true);
					break;
				case "Comment":
				case "InlineComment":
					if (e.CommentId.HasValue && Comments.TryGetValue(e.CommentId.Value, out var c)) data["comment"] = CommentJson(r, c);
					break;
				case "Message":
					if (e.Private) { if (PrivateMessages.FirstOrDefault(x => x.Id == e.MessageId) is PrivateMessage pm) data["message"] = PrivateMessageJson(r, pm, !isRead); }
					else if (e.MessageId.HasValue && Board.TryGetValue(e.MessageId.Value, out var m)) data["message"] = BoardMessageJson(r, m);
					break;
			}
			if (e.ListId.HasValue && Lists.TryGetValue(e.ListId.Value, out var l)) data["list"] = ListJson(r, l);
			return new JsonObject
			{
				["id"] = e.Id.ToString(),
				["type"] = e.Type,
				["createDate"] = Reply.Date(e.Date),
				["data"] = data,
				["isRead"] = isRead,
			};
		}

		/// <summary>Events whose subject is gone (a deleted story, comment or message) are not shown.</summary>
		public bool EventAlive(Event e) =>
			(!e.StoryId.HasValue || FindStory(e.StoryId.Value.ToString()) != null)
			&& (!e.CommentId.HasValue || Comments.ContainsKey(e.CommentId.Value))
			&& (!e.MessageId.HasValue || (e.Private ? PrivateMessages.Any(m => m.Id == e.MessageId) : Board.ContainsKey(e.MessageId.Value)))
			&& (!e.ListId.HasValue || Lists.ContainsKey(e.ListId.Value));
	}
}
