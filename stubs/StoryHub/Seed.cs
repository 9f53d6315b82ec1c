// Part of the stand-in for the story server: loads seed.json (categories, languages, users, stories, videos) into the state.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StoryHub
{
	public static class Seed
	{
		static string S(JsonNode n, string key) => n?[key] is JsonValue v ? (v.TryGetValue<string>(out var s) ? s : v.ToJsonString()) : null;
		static int I(JsonNode n, string key, int fallback = 0) => int.TryParse(S(n, key), out var i) ? i : fallback;
		static bool B(JsonNode n, string key) => n?[key] is JsonValue v && v.TryGetValue<bool>(out var b) && b;
		static DateTime D(JsonNode n, string key, DateTime fallback) =>
			DateTime.TryParse(S(n, key), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : fallback;
		static JsonArray A(JsonNode n, string key) => n?[key] as JsonArray ?? new JsonArray();

		public static State Load(string path)
		{
			var root = JsonNode.Parse(File.ReadAllText(path), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var st = new State();
			var epoch = DateTime.UtcNow.AddDays(-60);

			if (S(root, "placeholderImage") is string img) st.PlaceholderImage = Convert.FromBase64String(img);
			st.SupportTree = root["supportTree"]?.DeepClone() ?? new JsonObject();

			foreach (var l in A(root, "languages"))
				st.Languages.Add(new Language { Id = S(l, "id"), Name = S(l, "name"), NameEnglish = S(l, "nameEnglish") ?? S(l, "name"), Locale = S(l, "locale"), Code = S(l, "code") });
			foreach (var c in A(root, "categories"))
				st.Categories.Add(new Category { Id = S(c, "id"), Name = S(c, "name"), NameEnglish = S(c, "name_english") ?? S(c, "name"), Roles = A(c, "roles").Select(x => x.GetValue<string>()).ToList() });
			foreach (var d in A(root, "discover"))
				st.Sections.Add(new DiscoverSection
				{
					Id = S(d, "id"), Title = S(d, "title"), Subtitle = S(d, "subtitle") ?? "", ListType = S(d, "listType") ?? "stories",
					Filter = S(d, "filter"), Tag = S(d, "tag"), CategoryId = S(d, "category"), Featured = B(d, "featured"),
				});

			foreach (var u in A(root, "users"))
			{
				var user = new User
				{
					Id = I(u, "id"), Username = S(u, "username"), Name = S(u, "name") ?? S(u, "username"), Email = S(u, "email"),
					PasswordSalt = S(u, "salt"), PasswordHash = S(u, "hash"), Description = S(u, "description") ?? "",
					Location = S(u, "location") ?? "", Website = S(u, "website") ?? "", Gender = S(u, "gender") ?? "",
					LanguageId = S(u, "language") ?? "1", Locale = S(u, "locale") ?? "en_US", EmailVerified = true,
					CreateDate = D(u, "createDate", epoch), ModifyDate = D(u, "createDate", epoch),
				};
				foreach (var f in A(u, "following")) user.Following.Add(f.GetValue<string>());
				st.Users[user.Username] = user;
				st.Reserve(userId: user.Id);
			}

			foreach (var s in A(root, "stories"))
			{
				var story = new Story
				{
					Id = I(s, "id"), Title = S(s, "title"), Owner = S(s, "user"), Description = S(s, "description") ?? "",
					Category = I(s, "category", 1), LanguageId = S(s, "language") ?? "1", Copyright = I(s, "copyright", 1),
					Mature = B(s, "mature"), Completed = B(s, "completed"), ReadCount = I(s, "reads"),
					Tags = A(s, "tags").Select(t => t.GetValue<string>()).ToList(),
				};
				story.CreateDate = story.ModifyDate = story.CoverDate = D(s, "createDate", epoch);
				foreach (var p in A(s, "parts"))
				{
					var part = new Part
					{
						Id = I(p, "id"), StoryId = story.Id, Title = S(p, "title") ?? "", Draft = B(p, "draft"), ReadCount = I(p, "reads"),
						Text = State.NumberParagraphs(string.Concat(A(p, "paragraphs").Select(x => "<p>" + WebUtility.HtmlEncode(x.GetValue<string>()) + "</p>\n"))),
						CreateDate = D(p, "createDate", story.CreateDate),
					};
					part.ModifyDate = part.CreateDate;
					if (!part.Draft) part.PublishDate = part.CreateDate;
					foreach (var v in A(p, "votes")) part.Votes.Add(v.GetValue<string>());
					st.Parts[part.Id] = part;
					story.PartIds.Add(part.Id);
					story.ModifyDate = part.ModifyDate > story.ModifyDate ? part.ModifyDate : story.ModifyDate;
					st.Reserve(partId: part.Id);
				}
				st.Stories[story.Id] = story;
				st.Reserve(storyId: story.Id);
			}

			foreach (var l in A(root, "lists"))
			{
				var list = new ReadingList { Id = I(l, "id"), Owner = S(l, "user"), Name = S(l, "name"), Featured = B(l, "featured"), StoryIds = A(l, "stories").Select(x => int.Parse(x.ToJsonString().Trim('"'))).ToList() };
				st.Lists[list.Id] = list;
				st.Reserve(listId: list.Id);
			}

			if (root["library"] is JsonObject library)
				foreach (var kv in library)
					if (st.FindUser(kv.Key) is User owner)
						foreach (var id in kv.Value.AsArray())
						{
							var storyId = int.Parse(id.ToJsonString().Trim('"'));
							owner.Library.Add(new LibraryEntry { StoryId = storyId, DateAdded = epoch });
							st.RecordChange(owner, storyId, "ADD");
						}

			foreach (var v in A(root, "videos"))
				st.Videos.Add(new Video
				{
					VideoId = S(v, "videoId"), Title = S(v, "title"), Description = S(v, "description") ?? "",
					ChannelId = S(v, "channelId") ?? "", ChannelTitle = S(v, "channelTitle") ?? "", PublishedAt = S(v, "publishedAt") ?? Reply.Date(epoch),
				});

			// What the seeded users did shows in notifications and feeds as events.
			foreach (var u in st.Users.Values)
				foreach (var f in u.Following)
					st.AddEvent("Follow", u.Username, recipient: f, followed: f);
			foreach (var story in st.Stories.Values.OrderBy(s => s.CreateDate))
				foreach (var p in st.PartsOf(story, false))
				{
					st.AddEvent("Upload", story.Owner, story: story.Id, part: p.Id).Date = p.CreateDate;
					foreach (var voter in p.Votes) st.AddEvent("Vote", voter, recipient: story.Owner, story: story.Id, part: p.Id);
				}
			return st;
		}
	}
}
