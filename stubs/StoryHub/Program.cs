// Part of the stand-in for the story server (the app's web API), bound to loopback: the endpoint map.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using StoryHub;

var builder = WebApplication.CreateBuilder(args);
// Loopback only, whatever --urls asks for.
var urls = (builder.Configuration["urls"] ?? "http://127.0.0.1:5080").Split(';', StringSplitOptions.RemoveEmptyEntries)
	.Select(u => Regex.Replace(u, @"^(https?://)(\*|\+|0\.0\.0\.0|localhost|\[::\])(?=[:/]|$)", "${1}127.0.0.1")).ToArray();
builder.WebHost.UseUrls(urls);
var app = builder.Build();
var seedPath = Environment.GetEnvironmentVariable("STORYHUB_SEED") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
if (!File.Exists(seedPath)) seedPath = Path.Combine(Directory.GetCurrentDirectory(), "seed.json");
var st = Seed.Load(seedPath);

void Map(string method, string pattern, Func<Req, object> handler)
{
	app.MapMethods(pattern, new[] { method }, async (HttpContext c) =>
	{
		var r = await Req.Load(c);
		object result;
		lock (st)
		{
			var auth = c.Request.Headers.Authorization.ToString();
			var candidates = new[]
			{
				auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? auth.Substring(7).Trim() : null,
				r.P("wp_token"),
				c.Request.Cookies[State.SessionCookie],
			};
			foreach (var token in candidates)
				if ((r.Me = st.SessionUser(token)) != null) { r.Token = token; break; }
			result = handler(r);
		}
		await Reply.Write(c, result);
	});
}

// The session user when the route's {me} names them; else the error to send.
JsonObject CheckMe(Req r, string me)
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (!string.Equals(r.Route(me), r.Me.Username, StringComparison.OrdinalIgnoreCase) && r.Route(me) != r.Me.Id.ToString())
		return st.FindUser(r.Route(me)) == null ? Reply.UnknownUser(r.Route(me)) : Reply.Denied("You can only do that for your own account.");
	return null;
}

Story OwnStory(Req r, string id, out JsonObject error)
{
	error = null;
	var s = st.FindStory(id);
	if (r.Me == null) error = Reply.NotSignedIn();
	else if (s == null) error = Reply.NotFound("Story");
	else if (s.Owner != r.Me.Username) error = Reply.Denied("Only the author can change this story.");
	return error == null ? s : null;
}

JsonObject Session(Req r, User u)
{
	var s = st.OpenSession(u);
	r.Me = u;
	r.Http.Response.Cookies.Append(State.SessionCookie, s.Token, new CookieOptions { HttpOnly = true, Path = "/", Expires = DateTimeOffset.UtcNow.AddDays(30) });
	return new JsonObject { ["token"] = s.Token, ["user"] = st.UserJson(r, u) };
}

string CheckUsername(string name) =>
	string.IsNullOrWhiteSpace(name) ? "Please enter a username."
	: !Regex.IsMatch(name, "^[A-Za-z0-9_]{3,20}$") ? "Usernames are 3 to 20 letters, digits or underscores."
	: st.FindUser(name) != null ? "That username is already taken." : null;

string CheckEmail(string email, User except = null) =>
	string.IsNullOrWhiteSpace(email) ? "Please enter an e-mail address."
	: !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? "That e-mail address is not valid."
	: st.FindByEmail(email) is User other && other != except ? "That e-mail address is already in use." : null;

string CheckPassword(string pw) =>
	string.IsNullOrEmpty(pw) ? "Please enter a password." : pw.Length < 6 ? "Passwords need at least 6 characters." : null;

User NewUser(string username, string email, string password)
{
	var u = new User { Id = st.NewUserId(), Username = username, Name = username, Email = email };
	if (password != null) State.SetPassword(u, password);
	st.Users[u.Username] = u;
	return u;
}

// Renames a user everywhere their name is kept.
void Rename(User u, string newName)
{
	var old = u.Username;
	bool Is(string s) => string.Equals(s, old, StringComparison.OrdinalIgnoreCase);
	st.Users.Remove(old);
	u.Username = newName;
	st.Users[newName] = u;
	foreach (var x in st.Users.Values)
	{
		if (x.Following.Remove(old)) x.Following.Add(newName);
		if (x.Ignoring.Remove(old)) x.Ignoring.Add(newName);
	}
	foreach (var s in st.Stories.Values) if (Is(s.Owner)) s.Owner = newName;
	foreach (var p in st.Parts.Values) if (p.Votes.Remove(old)) p.Votes.Add(newName);
	foreach (var l in st.Lists.Values) if (Is(l.Owner)) l.Owner = newName;
	foreach (var c in st.Comments.Values) if (Is(c.Author)) c.Author = newName;
	foreach (var m in st.Board.Values) { if (Is(m.Board)) m.Board = newName; if (Is(m.From)) m.From = newName; }
	foreach (var m in st.PrivateMessages) { if (Is(m.From)) m.From = newName; if (Is(m.To)) m.To = newName; }
	foreach (var key in st.Threads.Keys.ToList())
		if (Is(key.Owner) || Is(key.Other))
		{
			var t = st.Threads[key];
			st.Threads.Remove(key);
			st.Threads[((Is(key.Owner) ? newName : key.Owner).ToLowerInvariant(), (Is(key.Other) ? newName : key.Other).ToLowerInvariant())] = t;
		}
	foreach (var e in st.Events) { if (Is(e.Actor)) e.Actor = newName; if (Is(e.Recipient)) e.Recipient = newName; if (Is(e.Followed)) e.Followed = newName; }
	foreach (var s in st.Sessions.Values) if (Is(s.Username)) s.Username = newName;
	u.ModifyDate = DateTime.UtcNow;
}

byte[] Base64Image(Req r) { try { return Convert.FromBase64String(r.F("image") ?? r.Q("image") ?? ""); } catch (FormatException) { return null; } }

// ==== Sessions and users (E1–E23) ============================================================================

Map("POST", "v4/sessions", r =>   // E1
{
	User u;
	if (r.Q("type") == "facebook")
	{
		u = st.Users.Values.FirstOrDefault(x => x.FacebookToken != null && x.FacebookToken == r.Q("token"));
		if (u == null) return Reply.UnknownUser("for this Facebook account");
		return Session(r, u);
	}
	var name = r.Q("username");
	if (string.IsNullOrEmpty(name)) return Reply.Missing("username");
	u = st.FindUser(name) ?? st.FindByEmail(name);
	if (u == null) return Reply.UnknownUser(name);
	if (!State.CheckPassword(u, r.Q("password"))) return Reply.Error(1005, "The password you entered is incorrect.", "InvalidPassword");
	return Session(r, u);
});

Map("DELETE", "api/v3/sessions", r =>   // E2
{
	if (r.Token != null) st.Sessions.Remove(r.Token);
	r.Http.Response.Cookies.Delete(State.SessionCookie);
	return Reply.Success();
});

Map("POST", "v4/users", r =>   // E3
{
	if (r.Q("type") == "facebook")
	{
		var token = r.Q("token");
		if (string.IsNullOrEmpty(token)) return Reply.Missing("token");
		var known = st.Users.Values.FirstOrDefault(x => x.FacebookToken == token);
		if (known != null) return Session(r, known);
		var email = r.Q("email");
		if (email != null && CheckEmail(email) is string emailError) return Reply.Invalid(emailError);
		var baseName = Regex.Replace((email ?? "reader").Split('@')[0], "[^A-Za-z0-9_]", "");
		if (baseName.Length < 3) baseName = "reader";
		var name = baseName.Length > 16 ? baseName.Substring(0, 16) : baseName;
		for (var i = 1; st.FindUser(name) != null; i++) name = baseName.Substring(0, Math.Min(baseName.Length, 16)) + i;
		var fb = NewUser(name, email, null);
		fb.FacebookToken = token;
		if (DateTime.TryParse(r.Q("birthday"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out var bd))
			fb.Birthdate = Reply.Date(bd.Date);
		return Session(r, fb);
	}
	var error = CheckUsername(r.Q("username")) ?? CheckEmail(r.Q("email")) ?? CheckPassword(r.Q("password"));
	if (error != null) return Reply.Invalid(error);
	return Session(r, NewUser(r.Q("username"), r.Q("email"), r.Q("password")));
});

Map("GET", "api/v3/users/validate", r =>   // E4
{
	string field = null, error = null;
	if (r.Q("username") != null) { field = "username"; error = CheckUsername(r.Q("username")); }
	else if (r.Q("email") != null) { field = "email"; error = CheckEmail(r.Q("email")); }
	else if (r.Q("password") != null) { field = "password"; error = CheckPassword(r.Q("password")); }
	if (field == null) return Reply.Missing("email, username or password");
	return error != null ? Reply.Invalid(error) : new JsonObject { ["fields"] = Reply.Strings(new[] { field }) };
});

Map("GET", "v4/users/password_reset_email", r =>   // E5
	st.FindByEmail(r.Q("email")) == null ? Reply.Error(1014, "No account uses that e-mail address.", "UserNotFound") : Reply.Success());

Map("GET", "api/v3/internal/current_user", r =>   // E6
	r.Me == null ? Reply.NotSignedIn() : st.UserJson(r, r.Me));

Map("GET", "api/v3/users/{username}", r =>   // E7
	st.FindUser(r.Route("username")) is User u ? st.UserJson(r, u) : Reply.UnknownUser(r.Route("username")));

Map("PUT", "api/v3/users/{username}", r =>   // E8
{
	if (r.Me == null) return Reply.NotSignedIn();
	var u = st.FindUser(r.Route("username"));
	if (u == null) return Reply.UnknownUser(r.Route("username"));
	if (u != r.Me) return Reply.Error(1025, "You can only change your own profile.", "PermissionDenied");
	if (r.F("name") != null) u.Name = r.F("name");
	if (r.F("show_name") != null) u.ShowName = r.Flag("show_name");
	if (r.F("birthdate") != null)
	{
		if (!DateTime.TryParseExact(r.F("birthdate"), "MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out var bd))
			return Reply.Invalid("The birth date must be written MM-dd-yyyy.");
		u.Birthdate = Reply.Date(bd.Date);
	}
	if (r.F("show_age") != null) u.ShowAge = r.Flag("show_age");
	if (r.F("gender") != null) u.Gender = r.F("gender") == "X" ? "" : r.F("gender");
	if (r.F("language") != null)
	{
		if (st.Languages.All(l => l.Id != r.F("language"))) return Reply.Invalid("Unknown language.");
		u.LanguageId = r.F("language");
	}
	if (r.F("location") != null) u.Location = r.F("location");
	if (r.F("locale") != null) u.Locale = r.F("locale");
	if (r.F("fb_access_token") != null) u.FacebookToken = r.F("fb_access_token").Length == 0 ? null : r.F("fb_access_token");
	if (r.F("status") != null) u.Status = r.F("status");
	if (r.F("description") != null) u.Description = r.F("description");
	if (r.F("website") != null) u.Website = r.F("website");
	if (r.F("appear_offline") != null) u.AppearOffline = r.Flag("appear_offline");
	u.ModifyDate = DateTime.UtcNow;
	return st.UserJson(r, u);
});

Map("GET", "api/v3/users", r =>   // E9
{
	var words = State.Words(r.Q("query")).ToList();
	var found = st.Users.Values.Where(u => words.All(w => u.Username.Contains(w, StringComparison.OrdinalIgnoreCase) || (u.Name ?? "").Contains(w, StringComparison.OrdinalIgnoreCase)))
		.OrderByDescending(u => u.Username.StartsWith(r.Q("query") ?? "", StringComparison.OrdinalIgnoreCase)).ThenByDescending(u => st.FollowersOf(u).Count()).ThenBy(u => u.Username);
	return Reply.Array(found.Skip(Math.Max(0, r.Int("offset", 0))).Take(r.Int("limit", 10)), u => st.UserJson(r, u));
});

Map("POST", "apiv2/updateuserprofilepic", r =>   // E10
{
	if (r.Me == null) return Reply.NotSignedIn();
	var bytes = Base64Image(r);
	if (bytes == null || bytes.Length == 0) return Reply.Invalid("No image was sent.");
	st.Images["avatar/" + r.Me.Id] = bytes;
	r.Me.ModifyDate = DateTime.UtcNow;
	return new JsonObject { ["Success"] = true };
});

Map("POST", "apiv2/updateuserbackground", r =>   // E11
{
	if (r.Me == null) return Reply.NotSignedIn();
	var bytes = Base64Image(r);
	if (bytes == null || bytes.Length == 0) return Reply.Invalid("No image was sent.");
	st.Images["background/" + r.Me.Id] = bytes;
	r.Me.ModifyDate = DateTime.UtcNow;
	return new JsonObject { ["Success"] = true };
});

// The legacy account calls name the user by id and check the password.
JsonObject AccountCheck(Req r, bool checkPassword, string passwordKey = "password")
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (r.Q("id") != null && r.Q("id") != r.Me.Id.ToString() && !string.Equals(r.Q("id"), r.Me.Username, StringComparison.OrdinalIgnoreCase))
		return Reply.Error(1073, "You can only change your own account.", "PermissionDenied");
	if (checkPassword && !State.CheckPassword(r.Me, r.Q(passwordKey))) return Reply.Error(1005, "The password you entered is incorrect.", "InvalidPassword");
	return null;
}

Map("POST", "apiv2/updateusername", r =>   // E12
{
	if (AccountCheck(r, true) is JsonObject e) return e;
	var name = r.Q("username");
	if (string.Equals(name, r.Me.Username, StringComparison.Ordinal)) return Reply.Success();
	if (!string.Equals(name, r.Me.Username, StringComparison.OrdinalIgnoreCase) && CheckUsername(name) is string error) return Reply.Invalid(error);
	if (name == null || !Regex.IsMatch(name, "^[A-Za-z0-9_]{3,20}$")) return Reply.Invalid(CheckUsername(name) ?? "Invalid username.");
	Rename(r.Me, name);
	return Reply.Success();
});

Map("POST", "apiv2/updateuseremail", r =>   // E13
{
	if (AccountCheck(r, true) is JsonObject e) return e;
	if (!string.Equals(r.Q("email"), r.Q("confirm_email"), StringComparison.OrdinalIgnoreCase)) return Reply.Invalid("The e-mail addresses do not match.");
	if (CheckEmail(r.Q("email"), r.Me) is string error) return Reply.Invalid(error);
	r.Me.Email = r.Q("email");
	r.Me.EmailVerified = false;
	r.Me.ModifyDate = DateTime.UtcNow;
	return Reply.Success();
});

Map("POST", "apiv2/updateuserpassword", r =>   // E14
{
	if (AccountCheck(r, r.Me?.PasswordHash != null, "old_password") is JsonObject e) return e;
	if (r.Q("new_password") != r.Q("confirm_password")) return Reply.Invalid("The new passwords do not match.");
	if (CheckPassword(r.Q("new_password")) is string error) return Reply.Invalid(error);
	State.SetPassword(r.Me, r.Q("new_password"));
	return Reply.Success();
});

Map("GET", "api/v3/users/{u}/followers", r =>   // E15
	st.FindUser(r.Route("u")) is User u ? State.Page(r, st.FollowersOf(u).OrderBy(x => x.Username), x => st.UserJson(r, x), "users") : Reply.UnknownUser(r.Route("u")));

Map("GET", "api/v3/users/{u}/following", r =>   // E16
	st.FindUser(r.Route("u")) is User u
		? State.Page(r, u.Following.Select(st.FindUser).Where(x => x != null).OrderBy(x => x.Username), x => st.UserJson(r, x), "users")
		: Reply.UnknownUser(r.Route("u")));

Map("POST", "api/v3/users/{me}/following", r =>   // E17
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	var names = (r.P("users") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	if (names.Length == 0) return Reply.Missing("users");
	foreach (var name in names)
	{
		var u = st.FindUser(name);
		if (u == null) return Reply.UnknownUser(name);
		if (u == r.Me) return Reply.Error(1093, "You cannot follow yourself.", "FollowFailed");
		if (u.Ignoring.Contains(r.Me.Username)) return Reply.Error(1033, "You cannot interact with " + u.Username + ".", "CannotInteractWithUser");
		if (r.Me.Following.Count >= 5000) return Reply.Error(1032, "You are following too many people.", "FollowLimitReached");
		if (r.Me.Following.Add(u.Username)) st.AddEvent("Follow", r.Me.Username, recipient: u.Username, followed: u.Username);
	}
	return Reply.Success();
});

Map("DELETE", "api/v3/users/{me}/following", r =>   // E18
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	var names = (r.P("users") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	if (names.Length == 0) return Reply.Missing("users");
	foreach (var name in names) r.Me.Following.Remove(st.FindUser(name)?.Username ?? name);
	return Reply.Success();
});

Map("POST", "apiv2/ignoreuser", r =>   // E19
{
	if (r.Me == null) return Reply.NotSignedIn();
	var u = st.FindUser(r.Q("id"));
	if (u == null) return Reply.UnknownUser(r.Q("id"));
	JsonObject Result(IEnumerable<string> list) => new JsonObject
	{
		["list"] = Reply.Strings(list),
		["can_interact"] = !u.Ignoring.Contains(r.Me.Username) && !r.Me.Ignoring.Contains(u.Username),
	};
	switch (r.Q("action"))
	{
		case "ignore_user":
			if (u == r.Me) return Reply.Invalid("You cannot mute yourself.");
			r.Me.Ignoring.Add(u.Username);
			return Result(r.Me.Ignoring);
		case "unignore_user":
			r.Me.Ignoring.Remove(u.Username);
			return Result(r.Me.Ignoring);
		case "get_ignored": return Result(u.Ignoring);
		case "get_ignored_by": return Result(st.Users.Values.Where(x => x.Ignoring.Contains(u.Username)).Select(x => x.Username));
		case "users_can_interact": return Result(Array.Empty<string>());
		default: return Reply.Invalid("Unknown action.");
	}
});

JsonObject FeedPage(Req r, IEnumerable<Event> events, User reader)
{
	var all = events.Where(st.EventAlive).ToList();
	if (long.TryParse(r.Q("newest_id"), out var newest)) all = all.Where(e => e.Id < newest).ToList();
	var limit = r.Int("limit", 20);
	var page = all.Take(limit).ToList();
	var more = all.Count > page.Count;
	var o = new JsonObject
	{
		["feed"] = Reply.Array(page, e => st.EventJson(r, e, reader == null || e.Id <= reader.NotificationsReadUpTo)),
		["total"] = all.Count,
		["has_more"] = more,
	};
	var q = r.Http.Request.Query.Where(kv => kv.Key != "newest_id").ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
	if (more) q["newest_id"] = page[^1].Id.ToString();
	o["nextUrl"] = more ? Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString(r.Base + r.Http.Request.Path.Value, q) : null;
	return o;
}

Map("GET", "api/v3/users/{u}/activity", r =>   // E20
	st.FindUser(r.Route("u")) is User u ? FeedPage(r, st.ActivityOf(u), null) : Reply.UnknownUser(r.Route("u")));

Map("GET", "api/v3/users/{u}/activity/{eventId}", r =>   // E21
{
	var u = st.FindUser(r.Route("u"));
	if (u == null) return Reply.UnknownUser(r.Route("u"));
	var e = st.ActivityOf(u).FirstOrDefault(x => x.Id.ToString() == r.Route("eventId"));
	return e == null ? Reply.NotFound("Event") : st.EventJson(r, e, true);
});

JsonObject UserStories(Req r, bool drafts)
{
	var u = st.FindUser(r.Route("u"));
	if (u == null) return Reply.UnknownUser(r.Route("u"));
	var own = drafts && r.Me == u;
	var stories = st.Stories.Values.Where(s => s.Owner == u.Username && !s.Deleted && (own || st.IsPublished(s))).OrderByDescending(s => s.ModifyDate);
	return State.Page(r, stories, s => st.StoryJson(r, s, drafts: own), "stories");
}

Map("GET", "v4/users/{u}/stories/all", r => UserStories(r, true));   // E22
Map("GET", "v4/users/{u}/stories/published", r => UserStories(r, false));   // E23

// ==== Stories and parts (E24–E35) ============================================================================

Map("GET", "api/v3/stories", r =>   // E24
{
	IEnumerable<Story> found;
	var drafts = !string.IsNullOrEmpty(r.Q("drafts"));
	if (r.Q("ids") != null)
	{
		found = State.ParseIds(r.Q("ids")).Select(id => st.FindStory(id.ToString()))
			.Where(s => s != null && (st.IsPublished(s) || (drafts && s.Owner == r.Me?.Username)));
	}
	else
	{
		found = st.SearchStories(r.Q("query"));
		if (r.Q("category") != null) found = found.Where(s => s.Category.ToString() == r.Q("category"));
		if (r.Q("language") != null) found = found.Where(s => s.LanguageId == r.Q("language"));
		if (r.Q("tag") != null) found = found.Where(s => s.Tags.Contains(r.Q("tag"), StringComparer.OrdinalIgnoreCase));
		if (r.Q("user") != null) found = found.Where(s => string.Equals(s.Owner, r.Q("user"), StringComparison.OrdinalIgnoreCase));
		found = st.FilterStories(found, r.Q("filter"), r.Me);
	}
	var list = found.ToList();
	var o = State.Page(r, list, s => st.StoryJson(r, s, drafts), "stories");
	var asked = State.Words(r.Q("query")).Where(w => w.StartsWith('#')).Select(w => w.TrimStart('#')).ToHashSet();
	o["tags"] = Reply.Array(st.TagCounts(list).Where(t => !asked.Contains(t.Tag)).Take(10), t => st.TagJson(t.Tag, t.Count));
	o["categories"] = Reply.Array(st.Categories.Where(c => list.Any(s => s.Category.ToString() == c.Id)), State.CategoryJson);
	if (r.Q("filter") != null) o["filter"] = r.Q("filter");
	return o;
});

Map("GET", "api/v3/stories/{id}", r =>   // E25
{
	var s = st.FindStory(r.Route("id"));
	var drafts = r.Q("drafts") != null && s?.Owner == r.Me?.Username;
	if (s == null || (!st.IsPublished(s) && !drafts && s.Owner != r.Me?.Username)) return Reply.NotFound("Story");
	return st.StoryJson(r, s, drafts || s.Owner == r.Me?.Username && !st.IsPublished(s));
});

IEnumerable<Story> Recommended(Story s, User viewer) =>
	st.PublishedStories.Where(x => x.Id != s.Id && x.Owner != viewer?.Username)
		.Select(x => (Story: x, Score: (x.Category == s.Category ? 3 : 0) + x.Tags.Intersect(s.Tags, StringComparer.OrdinalIgnoreCase).Count() * 2 + (x.Owner == s.Owner ? 1 : 0)))
		.Where(x => x.Score > 0).OrderByDescending(x => x.Score).ThenByDescending(x => st.VotesOf(x.Story)).Select(x => x.Story);

Map("GET", "api/v3/stories/{id}/recommended", r =>   // E26
	st.FindStory(r.Route("id")) is Story s ? Reply.Array(Recommended(s, r.Me).Take(10), x => st.StoryJson(r, x, withParts: false)) : Reply.NotFound("Story"));

JsonObject Votes(Req r, Part p) => new JsonObject { ["votes"] = p.Votes.Count, ["has_voted"] = r.Me != null && p.Votes.Contains(r.Me.Username) };

Part VotePart(Req r, out JsonObject error)
{
	error = null;
	var p = st.FindPart(r.Route("pid"));
	if (p == null || p.StoryId.ToString() != r.Route("sid") || p.Draft) { error = Reply.Error(1020, "That part does not exist.", "StoryPartNotFound"); return null; }
	return p;
}

Map("GET", "api/v3/stories/{sid}/parts/{pid}/votes", r => VotePart(r, out var e) is Part p ? Votes(r, p) : e);   // E27

Map("POST", "api/v3/stories/{sid}/parts/{pid}/votes", r =>   // E28
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (VotePart(r, out var e) is not Part p) return e;
	var s = st.StoryOfPart(p);
	if (p.Votes.Add(r.Me.Username) && s.Owner != r.Me.Username)
		st.AddEvent("Vote", r.Me.Username, recipient: s.Owner, story: s.Id, part: p.Id);
	return Votes(r, p);
});

Map("DELETE", "api/v3/stories/{sid}/parts/{pid}/votes", r =>   // E29
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (VotePart(r, out var e) is not Part p) return e;
	p.Votes.Remove(r.Me.Username);
	st.Events.RemoveAll(x => x.Type == "Vote" && x.PartId == p.Id && x.Actor == r.Me.Username);
	return Votes(r, p);
});

Map("GET", "api/v3/story_parts/{id}", r =>   // E30
{
	var p = st.FindPart(r.Route("id"));
	var s = p == null ? null : st.StoryOfPart(p);
	if (p == null || (p.Draft && s.Owner != r.Me?.Username)) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	return st.PartJson(r, p, s.PartIds.IndexOf(p.Id));
});

JsonObject EditResult(Req r, Part p)
{
	var s = st.StoryOfPart(p);
	return new JsonObject
	{
		["id"] = p.Id.ToString(),
		["story_url"] = r.Base + "/story/" + s.Id,
		["text_url"] = new JsonObject { ["text"] = st.PartTextUrl(r, p), ["refresh_token"] = State.TextHash(p.Text) },
		["upload_msg"] = p.Draft ? "Saved." : "Published.",
		["modify_date"] = Reply.Date(p.ModifyDate),
		["cover_url"] = st.StoryCover(r, s),
		["cover_timestamp"] = Reply.Date(s.CoverDate),
		["rating"] = s.Mature ? 4 : 1,
		["mature"] = s.Mature,
		["private"] = false,
		["ratingLocked"] = false,
		["text_hash"] = State.TextHash(p.Text),
		["errors"] = new JsonArray(),
		["success"] = true,
		["error_count"] = 0,
	};
}

Map("PUT", "api/v3/story_parts/{id}", r =>   // E31
{
	if (r.Me == null) return Reply.NotSignedIn();
	var p = st.FindPart(r.Route("id"));
	if (p == null) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	if (OwnStory(r, p.StoryId.ToString(), out var e) == null) return e;
	if (r.Q("publish") == "0") { p.Draft = true; p.ModifyDate = DateTime.UtcNow; }
	else if (r.Q("publish") == "1" && p.Draft) { p.Draft = false; p.PublishDate = p.ModifyDate = DateTime.UtcNow; st.AddEvent("Upload", r.Me.Username, story: p.StoryId, part: p.Id); }
	st.StoryOfPart(p).ModifyDate = DateTime.UtcNow;
	return EditResult(r, p);
});

// E32: the text of a part (HTML), and of a whole story as a zip whose entries are named by part id.
Map("GET", "text/part/{id}", r =>
{
	var p = st.FindPart(r.Route("id"));
	if (p == null || (p.Draft && st.StoryOfPart(p).Owner != r.Me?.Username)) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	return new Raw { Bytes = Encoding.UTF8.GetBytes(p.Text), ContentType = "text/html; charset=utf-8" };
});

Map("GET", "text/story/{id}", r =>
{
	var s = st.FindStory(r.Route("id"));
	if (s == null) return Reply.NotFound("Story");
	using var ms = new MemoryStream();
	using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
		foreach (var p in st.PartsOf(s, s.Owner == r.Me?.Username))
		{
			using var w = new StreamWriter(zip.CreateEntry(p.Id.ToString()).Open(), new UTF8Encoding(false));
			w.Write(p.Text);
		}
	return new Raw { Bytes = ms.ToArray(), ContentType = "application/zip" };
});

Map("GET", "v4/interstitials", r =>   // E33
{
	var p = st.FindPart(r.Q("partId"));
	if (p == null) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	var s = st.StoryOfPart(p);
	var stories = Recommended(s, r.Me).Where(x => r.Me == null || r.Me.Library.All(l => l.StoryId != x.Id)).Take(4).ToList();
	var o = new JsonObject { ["impressionId"] = "part-" + p.Id + "-" + DateTime.UtcNow.Ticks };
	if (stories.Count > 0)
	{
		o["type"] = "recommended_stories";
		o["stories"] = Reply.Array(stories, x => st.StoryJson(r, x, withParts: false));
	}
	else
	{
		o["type"] = "recommended_users";
		o["users"] = Reply.Array(st.Users.Values.Where(u => u != r.Me && u.Username != s.Owner && (r.Me == null || !r.Me.Following.Contains(u.Username)))
			.OrderByDescending(u => st.FollowersOf(u).Count()).Take(4), u => st.UserJson(r, u));
	}
	return o;
});

Map("GET", "apiv2/syncreadingposition", r =>   // E34
{
	if (r.Me == null) return Reply.NotSignedIn();
	var s = st.FindStory(r.Q("story_id"));
	if (s == null) return Reply.NotFound("Story");
	if (!r.Me.Positions.TryGetValue(s.Id, out var pos)) pos = new ReadingPosition { PartId = st.PartsOf(s, false).FirstOrDefault()?.Id ?? 0, LastRead = s.CreateDate };
	return new JsonObject { ["partId"] = pos.PartId, ["position"] = pos.Position, ["lastReadDate"] = Reply.Date(pos.LastRead) };
});

// Where the user is in a story; the part is the one last reported by E35's caller or the analytics events.
void SetPosition(User u, Story s, int? partId, double? position)
{
	if (!u.Positions.TryGetValue(s.Id, out var pos)) u.Positions[s.Id] = pos = new ReadingPosition { PartId = st.PartsOf(s, false).FirstOrDefault()?.Id ?? 0 };
	if (partId.HasValue && s.PartIds.Contains(partId.Value)) pos.PartId = partId.Value;
	if (position.HasValue) pos.Position = Math.Clamp(position.Value, 0, 1);
	else if (partId.HasValue) pos.Position = 0;
	pos.LastRead = DateTime.UtcNow;
	if (u.Library.Any(x => x.StoryId == s.Id)) st.RecordChange(u, s.Id, "UPDATE", pos.PartId, pos.Position);
}

Map("POST", "apiv2/syncreadingposition", r =>   // E35
{
	if (r.Me == null) return Reply.NotSignedIn();
	var s = st.FindStory(r.Q("story_id"));
	if (s == null) return Reply.NotFound("Story");
	if (!double.TryParse(r.Q("position"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var position))
		return Reply.Invalid("The position must be a number.");
	SetPosition(r.Me, s, null, position);
	return Reply.Success();
});

// ==== Library and archive (E36–E42) ==========================================================================

Map("GET", "api/v3/users/{u}/library", r =>   // E36
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	var entries = r.Me.Library.Select(x => st.FindStory(x.StoryId.ToString())).Where(s => s != null);
	var o = State.Page(r, entries.Reverse(), s => st.StoryJson(r, s), "stories", 1000);
	o["last_sync_timestamp"] = st.CurrentTimestamp;
	return o;
});

Map("POST", "api/v3/users/{u}/library", r =>   // E37
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	var success = new List<int>(); var notFound = new List<int>(); var inArchive = new List<int>();
	foreach (var id in State.ParseIds(r.P("stories")))
	{
		var s = st.FindStory(id.ToString());
		if (s == null || !st.IsPublished(s) && s.Owner != r.Me.Username) notFound.Add(id);
		else if (r.Me.Archive.Any(x => x.StoryId == id)) inArchive.Add(id);
		else
		{
			if (r.Me.Library.All(x => x.StoryId != id))
			{
				r.Me.Library.Add(new LibraryEntry { StoryId = id, DateAdded = DateTime.UtcNow });
				st.RecordChange(r.Me, id, "ADD");
			}
			success.Add(id);
		}
	}
	return new JsonObject { ["results"] = new JsonObject
	{
		["success"] = new JsonArray(success.Select(x => (JsonNode)x).ToArray()),
		["failed"] = new JsonObject { ["notFound"] = new JsonArray(notFound.Select(x => (JsonNode)x).ToArray()), ["inArchive"] = new JsonArray(inArchive.Select(x => (JsonNode)x).ToArray()), ["notAdded"] = new JsonArray() },
	} };
});

Map("DELETE", "api/v3/users/{u}/library/{ids}", r =>   // E38
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	foreach (var id in State.ParseIds(r.Route("ids")))
		if (r.Me.Library.RemoveAll(x => x.StoryId == id) > 0) st.RecordChange(r.Me, id, "REMOVE");
	return Reply.Success();
});

Map("GET", "v4/users/{u}/library/changes", r =>   // E39
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	long.TryParse(r.Q("lastSyncTimestamp"), out var since);
	var changes = new JsonArray();
	foreach (var g in r.Me.Changes.Where(c => c.Timestamp > since).GroupBy(c => c.StoryId))
	{
		var s = st.Stories.TryGetValue(g.Key, out var story) ? story : null;
		var inLibrary = r.Me.Library.FirstOrDefault(x => x.StoryId == g.Key);
		var storyOp = g.LastOrDefault(c => c.Op != "UPDATE")?.Op;
		var op = inLibrary == null ? "REMOVE" : storyOp == "ADD" || since == 0 ? "ADD" : "UPDATE";
		if (since == 0 && inLibrary == null) continue;
		var item = new JsonObject
		{
			["id"] = g.Key.ToString(),
			["op"] = op,
			["dateAdded"] = Reply.Date(inLibrary?.DateAdded ?? g.Last().Date),
			["writer"] = s?.Owner,
			["title"] = s?.Title,
			["cover_url"] = s == null ? null : st.StoryCover(r, s),
		};
		var positions = g.Where(c => c.Op == "UPDATE" && c.PartId.HasValue).GroupBy(c => c.PartId.Value).Select(pg => pg.Last()).ToList();
		if (positions.Count > 0)
		{
			item["position"] = positions[^1].Position;
			item["parts"] = Reply.Array(positions, c => new JsonObject { ["id"] = c.PartId.Value, ["op"] = "UPDATE", ["position"] = c.Position, ["dateAdded"] = Reply.Date(c.Date), ["writer"] = s?.Owner, ["title"] = s?.Title });
		}
		changes.Add(item);
	}
	return new JsonObject { ["changes"] = changes, ["last_sync_timestamp"] = st.CurrentTimestamp };
});

Map("GET", "api/v3/users/{u}/archive", r =>   // E40
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	var stories = r.Me.Archive.Select(x => st.FindStory(x.StoryId.ToString())).Where(s => s != null).Reverse();
	return State.Page(r, stories, s => st.StoryJson(r, s), "stories", 1000);
});

JsonArray Ints(IEnumerable<int> ids) => new JsonArray(ids.Select(x => (JsonNode)x).ToArray());

Map("POST", "api/v3/users/{u}/archive/{ids}", r =>   // E41
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	var success = new List<int>(); var notFound = new List<int>(); var notInLibrary = new List<int>();
	foreach (var id in State.ParseIds(r.Route("ids")))
	{
		var entry = r.Me.Library.FirstOrDefault(x => x.StoryId == id);
		if (st.FindStory(id.ToString()) == null) notFound.Add(id);
		else if (entry == null) notInLibrary.Add(id);
		else
		{
			r.Me.Library.Remove(entry);
			r.Me.Archive.Add(new LibraryEntry { StoryId = id, DateAdded = DateTime.UtcNow });
			st.RecordChange(r.Me, id, "REMOVE");
			success.Add(id);
		}
	}
	return new JsonObject { ["results"] = new JsonObject { ["success"] = Ints(success), ["failed"] = new JsonObject { ["notFound"] = Ints(notFound), ["notInLibrary"] = Ints(notInLibrary), ["notMoved"] = new JsonArray() } } };
});

Map("DELETE", "api/v3/users/{u}/archive/{ids}", r =>   // E42
{
	if (CheckMe(r, "u") is JsonObject e) return e;
	var success = new List<int>(); var notFound = new List<int>(); var notInArchive = new List<int>();
	foreach (var id in State.ParseIds(r.Route("ids")))
	{
		var entry = r.Me.Archive.FirstOrDefault(x => x.StoryId == id);
		if (st.FindStory(id.ToString()) == null) notFound.Add(id);
		else if (entry == null) notInArchive.Add(id);
		else
		{
			r.Me.Archive.Remove(entry);
			if (r.Q("unarchive") == "1" && r.Me.Library.All(x => x.StoryId != id))
			{
				r.Me.Library.Add(new LibraryEntry { StoryId = id, DateAdded = DateTime.UtcNow });
				st.RecordChange(r.Me, id, "ADD");
			}
			success.Add(id);
		}
	}
	return new JsonObject { ["results"] = new JsonObject { ["success"] = Ints(success), ["failed"] = new JsonObject { ["notFound"] = Ints(notFound), ["notInArchive"] = Ints(notInArchive), ["notMoved"] = new JsonArray() } } };
});

// ==== Reading lists (E43–E54) ================================================================================

Map("GET", "v4/lists", r =>   // E43
{
	var words = State.Words(r.Q("query")).ToList();
	var lists = st.Lists.Values.Where(l => words.All(w => State.Words(l.Name).Any(n => n.StartsWith(w)))).OrderByDescending(l => l.Featured).ThenByDescending(l => l.StoryIds.Count);
	return State.Page(r, lists, l => st.ListJson(r, l), "lists");
});

Map("GET", "api/v3/lists/{id}", r => st.FindList(r.Route("id")) is ReadingList l ? st.ListJson(r, l) : Reply.NotFound("Reading list"));   // E44

JsonObject UserLists(Req r) =>
	st.FindUser(r.Route("u")) is User u
		? State.Page(r, st.Lists.Values.Where(l => l.Owner == u.Username).OrderBy(l => l.Id), l => st.ListJson(r, l), "lists")
		: Reply.UnknownUser(r.Route("u"));

Map("GET", "api/v3/users/{u}/lists", UserLists);   // E45
Map("GET", "v4/users/{u}/lists", UserLists);   // E46

ReadingList OwnList(Req r, out JsonObject error)
{
	error = null;
	var l = st.FindList(r.Route("id"));
	if (r.Me == null) error = Reply.NotSignedIn();
	else if (l == null) error = Reply.NotFound("Reading list");
	else if (l.Owner != r.Me.Username) error = Reply.Denied("Only the owner can change this list.");
	return error == null ? l : null;
}

void AddToList(Req r, ReadingList l, IEnumerable<int> ids)
{
	var added = false;
	foreach (var id in ids)
		if (st.FindStory(id.ToString()) != null && !l.StoryIds.Contains(id)) { l.StoryIds.Add(id); added = true; st.AddEvent("Library", r.Me.Username, story: id, list: l.Id); }
	if (added) st.Events.RemoveAll(x => x.Type == "Library" && x.ListId == l.Id && x.StoryId.HasValue && !l.StoryIds.Contains(x.StoryId.Value));
}

Map("POST", "api/v3/lists", r =>   // E47
{
	if (r.Me == null) return Reply.NotSignedIn();
	var name = r.P("name");
	if (string.IsNullOrWhiteSpace(name)) return Reply.Missing("name");
	var l = new ReadingList { Id = st.NewListId(), Name = name.Trim(), Owner = r.Me.Username };
	st.Lists[l.Id] = l;
	AddToList(r, l, State.ParseIds(r.P("stories")));
	return st.ListJson(r, l);
});

Map("PUT", "api/v3/lists/{id}", r =>   // E48
{
	if (OwnList(r, out var e) is not ReadingList l) return e;
	var name = r.P("name");
	if (string.IsNullOrWhiteSpace(name)) return Reply.Missing("name");
	l.Name = name.Trim();
	return st.ListJson(r, l);
});

Map("DELETE", "api/v3/lists/{id}", r =>   // E49
{
	if (OwnList(r, out var e) is not ReadingList l) return e;
	st.Lists.Remove(l.Id);
	return Reply.Success();
});

Map("GET", "api/v3/lists/{id}/stories", r =>   // E50
{
	if (st.FindList(r.Route("id")) is not ReadingList l) return Reply.NotFound("Reading list");
	var o = State.Page(r, l.StoryIds.Select(id => st.FindStory(id.ToString())).Where(s => s != null), s => st.StoryJson(r, s, withParts: false), "stories");
	o["id"] = l.Id;
	o["name"] = l.Name;
	return o;
});

Map("POST", "api/v3/lists/{id}/stories", r =>   // E51
{
	if (OwnList(r, out var e) is not ReadingList l) return e;
	var ids = State.ParseIds(r.P("stories")).ToList();
	if (ids.Count == 0) return Reply.Missing("stories");
	if (ids.Any(id => st.FindStory(id.ToString()) == null)) return Reply.NotFound("Story");
	AddToList(r, l, ids);
	return Reply.Success();
});

Map("DELETE", "api/v3/lists/{id}/stories/{ids}", r =>   // E52
{
	if (OwnList(r, out var e) is not ReadingList l) return e;
	var ids = State.ParseIds(r.Route("ids")).ToHashSet();
	l.StoryIds.RemoveAll(ids.Contains);
	st.Events.RemoveAll(x => x.Type == "Library" && x.ListId == l.Id && x.StoryId.HasValue && ids.Contains(x.StoryId.Value));
	return Reply.Success();
});

JsonObject StoryLists(Req r, bool add)
{
	if (r.Me == null) return Reply.NotSignedIn();
	var s = st.FindStory(r.Route("id"));
	if (s == null) return Reply.NotFound("Story");
	var lists = State.ParseIds(r.P("lists")).Select(id => st.FindList(id.ToString())).ToList();
	if (lists.Count == 0) return Reply.Missing("lists");
	if (lists.Any(l => l == null)) return Reply.NotFound("Reading list");
	if (lists.Any(l => l.Owner != r.Me.Username)) return Reply.Denied("Only the owner can change this list.");
	foreach (var l in lists)
		if (add) AddToList(r, l, new[] { s.Id });
		else { l.StoryIds.Remove(s.Id); st.Events.RemoveAll(x => x.Type == "Library" && x.ListId == l.Id && x.StoryId == s.Id); }
	return Reply.Success();
}

Map("POST", "api/v3/stories/{id}/lists", r => StoryLists(r, true));   // E53
Map("DELETE", "api/v3/stories/{id}/lists", r => StoryLists(r, false));   // E54

// ==== Comments (E55–E62) =====================================================================================

Map("GET", "v4/parts/{pid}/paragraphs", r =>   // E55
{
	if (st.FindPart(r.Route("pid")) is not Part p) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	var ids = Regex.Matches(p.Text, "data-p-id=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
	var counts = st.Comments.Values.Where(c => c.PartId == p.Id && c.ParagraphId != null && c.ParentId == null).GroupBy(c => c.ParagraphId).ToDictionary(g => g.Key, g => g.Count());
	return new JsonObject { ["paragraphs"] = Reply.Array(ids.Union(counts.Keys), id => new JsonObject { ["id"] = id, ["commentCount"] = counts.GetValueOrDefault(id) }) };
});

Map("GET", "v4/parts/{pid}/comments", r =>   // E56
{
	if (st.FindPart(r.Route("pid")) is not Part p) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	var comments = st.Comments.Values.Where(c => c.PartId == p.Id && c.ParagraphId == null && c.ParentId == null).OrderByDescending(c => c.Id);
	return State.Page(r, comments, c => st.CommentJson(r, c), "comments");
});

Map("GET", "v4/parts/{pid}/paragraphs/{paragraphId}/comments", r =>   // E58
{
	if (st.FindPart(r.Route("pid")) is not Part p) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	var comments = st.Comments.Values.Where(c => c.PartId == p.Id && c.ParagraphId == r.Route("paragraphId") && c.ParentId == null).OrderByDescending(c => c.Id);
	return State.Page(r, comments, c => st.CommentJson(r, c), "comments");
});

JsonObject CheckComment(Req r, Part p, out string body)
{
	body = r.JS("body", "comment", "text")?.Trim();
	if (r.Me == null) return Reply.NotSignedIn();
	if (p == null) return Reply.Error(1105, "That part does not exist.", "CommentFailed");
	var owner = st.FindUser(st.StoryOfPart(p).Owner);
	if (owner != null && owner.Ignoring.Contains(r.Me.Username)) return Reply.Error(1033, "You cannot interact with " + owner.Username + ".", "CannotInteractWithUser");
	if (string.IsNullOrEmpty(body) || body.Length > 2000) return Reply.Error(1114, "Comments must have 1 to 2000 characters.", "InvalidComment");
	return null;
}

Map("POST", "v4/parts/{pid}/comments", r =>   // E57
{
	var p = st.FindPart(r.Route("pid"));
	if (CheckComment(r, p, out var body) is JsonObject e) return e;
	var c = new Comment { Id = st.NewCommentId(), PartId = p.Id, Body = body, Author = r.Me.Username };
	st.Comments[c.Id] = c;
	var s = st.StoryOfPart(p);
	if (s.Owner != r.Me.Username) st.AddEvent("Comment", r.Me.Username, recipient: s.Owner, story: s.Id, part: p.Id, comment: c.Id);
	return st.CommentJson(r, c);
});

Map("POST", "v4/parts/{pid}/paragraphs/{paragraphId}/comments", r =>   // E59
{
	var p = st.FindPart(r.Route("pid"));
	if (CheckComment(r, p, out var body) is JsonObject e) return e;
	var paragraph = State.ParagraphText(p.Text, r.Route("paragraphId"));
	if (paragraph == null) return Reply.Error(1105, "That paragraph does not exist.", "CommentFailed");
	int.TryParse(r.JS("startPosition", "start"), out var start);
	if (!int.TryParse(r.JS("endPosition", "end"), out var end) || end <= 0) end = paragraph.Length;
	start = Math.Clamp(start, 0, paragraph.Length);
	end = Math.Clamp(end, start, paragraph.Length);
	var c = new Comment
	{
		Id = st.NewCommentId(), PartId = p.Id, Body = body, Author = r.Me.Username, ParagraphId = r.Route("paragraphId"),
		StartPosition = start, EndPosition = end, HighlightedText = paragraph.Substring(start, end - start),
	};
	st.Comments[c.Id] = c;
	var s = st.StoryOfPart(p);
	if (s.Owner != r.Me.Username) st.AddEvent("InlineComment", r.Me.Username, recipient: s.Owner, story: s.Id, part: p.Id, comment: c.Id);
	return st.CommentJson(r, c);
});

Map("GET", "v4/comments/{id}", r =>   // E60
{
	if (!int.TryParse(r.Route("id"), out var id) || !st.Comments.TryGetValue(id, out var c)) return Reply.Error(1107, "That comment does not exist.", "CommentNotFound");
	var o = st.CommentJson(r, c);
	var fields = r.Q("fields") ?? "";
	if (fields.Contains("replies"))
	{
		var page = State.Page(r, st.Comments.Values.Where(x => x.ParentId == c.Id).OrderBy(x => x.Id), x => st.CommentJson(r, x), "replies");
		foreach (var kv in page.ToList()) { page.Remove(kv.Key); o[kv.Key] = kv.Value; }
	}
	if (fields.Contains("parent") && c.ParentId.HasValue && st.Comments.TryGetValue(c.ParentId.Value, out var parent)) o["parent"] = st.CommentJson(r, parent);
	return o;
});

Map("POST", "v4/comments/{id}", r =>   // E61
{
	if (!int.TryParse(r.Route("id"), out var id) || !st.Comments.TryGetValue(id, out var parent)) return Reply.Error(1107, "That comment does not exist.", "CommentNotFound");
	var p = st.FindPart(parent.PartId.ToString());
	if (CheckComment(r, p, out var body) is JsonObject e) return e;
	var root = parent.ParentId.HasValue && st.Comments.TryGetValue(parent.ParentId.Value, out var top) ? top : parent;
	var c = new Comment { Id = st.NewCommentId(), PartId = p.Id, ParentId = root.Id, ParagraphId = root.ParagraphId, Body = body, Author = r.Me.Username };
	st.Comments[c.Id] = c;
	if (parent.Author != r.Me.Username) st.AddEvent(c.ParagraphId == null ? "Comment" : "InlineComment", r.Me.Username, recipient: parent.Author, story: p.StoryId, part: p.Id, comment: c.Id);
	return st.CommentJson(r, c);
});

Map("DELETE", "v4/comments/{id}", r =>   // E62
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (!int.TryParse(r.Route("id"), out var id) || !st.Comments.TryGetValue(id, out var c)) return Reply.Error(1107, "That comment does not exist.", "CommentNotFound");
	var storyOwner = st.Parts.TryGetValue(c.PartId, out var p) ? st.StoryOfPart(p)?.Owner : null;
	if (c.Author != r.Me.Username && storyOwner != r.Me.Username) return Reply.Denied("You can only delete your own comments.");
	foreach (var reply in st.Comments.Values.Where(x => x.ParentId == c.Id).ToList()) st.Comments.Remove(reply.Id);
	st.Comments.Remove(c.Id);
	return Reply.Success();
});

// ==== Board messages and private messages (E63–E70) ==========================================================

Map("GET", "v4/users/{u}/messages", r =>   // E63
{
	if (st.FindUser(r.Route("u")) is not User u) return Reply.UnknownUser(r.Route("u"));
	var o = State.Page(r, st.Board.Values.Where(m => m.Board == u.Username && m.ParentId == null).OrderByDescending(m => m.Id), m => st.BoardMessageJson(r, m), "messages");
	o["isActive"] = true;
	return o;
});

Map("POST", "v4/users/{owner}/messages", r =>   // E64
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (st.FindUser(r.Route("owner")) is not User owner) return Reply.UnknownUser(r.Route("owner"));
	if (owner.Ignoring.Contains(r.Me.Username)) return Reply.Error(1033, "You cannot interact with " + owner.Username + ".", "CannotInteractWithUser");
	var reply = r.JS("reply");
	var body = (reply ?? r.JS("message", "body"))?.Trim();
	if (string.IsNullOrEmpty(body)) return Reply.Missing(reply != null ? "reply" : "message");
	var m = new BoardMessage { Id = st.NewMessageId(), Board = owner.Username, From = r.Me.Username, Body = body };
	if (reply != null || r.J("parentMessageId") != null)
	{
		if (!int.TryParse(r.JS("parentMessageId", "parentId"), out var parentId) || !st.Board.TryGetValue(parentId, out var parent) || parent.Board != owner.Username)
			return Reply.NotFound("Message");
		m.ParentId = parent.Id;
		st.Board[m.Id] = m;
		var to = parent.From != r.Me.Username ? parent.From : owner.Username != r.Me.Username ? owner.Username : null;
		if (to != null) st.AddEvent("Message", r.Me.Username, recipient: to, message: m.Id);
	}
	else
	{
		m.Broadcast = owner == r.Me && (r.JS("broadcastToFollowers", "broadcast") is "true" or "True" or "1");
		st.Board[m.Id] = m;
		st.AddEvent("Message", r.Me.Username, recipient: owner == r.Me ? null : owner.Username, message: m.Id);
	}
	return st.BoardMessageJson(r, m);
});

Map("DELETE", "v4/users/{owner}/messages/{id}", r =>   // E65
{
	if (r.Me == null) return Reply.NotSignedIn();
	if (!int.TryParse(r.Route("id"), out var id) || !st.Board.TryGetValue(id, out var m) || !string.Equals(m.Board, r.Route("owner"), StringComparison.OrdinalIgnoreCase))
		return Reply.NotFound("Message");
	if (m.From != r.Me.Username && m.Board != r.Me.Username) return Reply.Denied("You can only delete your own messages.");
	foreach (var x in st.Board.Values.Where(x => x.ParentId == m.Id).ToList()) st.Board.Remove(x.Id);
	st.Board.Remove(m.Id);
	return Reply.Success();
});

Map("GET", "v4/messages/{id}", r =>   // E66
{
	if (!int.TryParse(r.Route("id"), out var id) || !st.Board.TryGetValue(id, out var m)) return Reply.NotFound("Message");
	if (m.ParentId.HasValue && st.Board.TryGetValue(m.ParentId.Value, out var parent)) m = parent;
	var o = State.Page(r, st.Board.Values.Where(x => x.ParentId == m.Id).OrderBy(x => x.Id), x => st.BoardMessageJson(r, x, false), "replies");
	o["message"] = st.BoardMessageJson(r, m);
	return o;
});

Map("GET", "api/v3/users/{me}/inbox", r =>   // E67
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	return State.Page(r, st.ThreadsOf(r.Me), t => new JsonObject
	{
		["recentMessage"] = st.PrivateMessageJson(r, t.Recent, t.Unread > 0 && t.Recent.From != r.Me.Username),
		["unread"] = t.Unread,
		["user"] = st.FromJson(r, st.FindUser(t.Other)),
	}, "threads");
});

Map("GET", "api/v3/users/{me}/inbox/{other}", r =>   // E68
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	if (st.FindUser(r.Route("other")) is not User other) return Reply.UnknownUser(r.Route("other"));
	var t = st.Thread(r.Me.Username, other.Username);
	bool Between(PrivateMessage m) =>
		(m.From == r.Me.Username && m.To == other.Username) || (m.From == other.Username && m.To == r.Me.Username);
	var all = st.PrivateMessages.Where(m => Between(m) && m.Id > t.DeletedUpTo).OrderByDescending(m => m.Id).ToList();
	var readBefore = t.ReadUpTo;
	if (all.Count > 0) t.ReadUpTo = Math.Max(t.ReadUpTo, all[0].Id);
	if (int.TryParse(r.Q("oldest_id"), out var oldest)) all = all.Where(m => m.Id > oldest).ToList();
	if (int.TryParse(r.Q("newest_id"), out var newest)) all = all.Where(m => m.Id < newest).ToList();
	var limit = r.Int("limit", 20);
	var page = all.Take(limit).ToList();
	string next = null;
	if (all.Count > page.Count)
	{
		var q = r.Http.Request.Query.Where(kv => kv.Key != "newest_id" && kv.Key != "oldest_id").ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
		q["newest_id"] = page[^1].Id.ToString();
		next = Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString(r.Base + r.Http.Request.Path.Value, q);
	}
	return new JsonObject
	{
		["isActive"] = true,
		["messages"] = Reply.Array(page, m => st.PrivateMessageJson(r, m, m.From != r.Me.Username && m.Id > readBefore)),
		["total"] = all.Count,
		["nextUrl"] = next,
	};
});

Map("POST", "api/v3/users/{me}/inbox/{other}", r =>   // E69
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	if (st.FindUser(r.Route("other")) is not User other) return Reply.UnknownUser(r.Route("other"));
	if (other.Ignoring.Contains(r.Me.Username) || r.Me.Ignoring.Contains(other.Username)) return Reply.Error(1033, "You cannot interact with " + other.Username + ".", "CannotInteractWithUser");
	var body = r.JS("body", "message", "text")?.Trim();
	if (string.IsNullOrEmpty(body)) return Reply.Missing("body");
	var m = new PrivateMessage { Id = st.NewMessageId(), From = r.Me.Username, To = other.Username, Body = body };
	st.PrivateMessages.Add(m);
	st.Thread(r.Me.Username, other.Username).ReadUpTo = m.Id;
	st.AddEvent("Message", r.Me.Username, recipient: other.Username, message: m.Id).Private = true;
	return st.PrivateMessageJson(r, m, false);
});

Map("DELETE", "api/v3/users/{me}/inbox/{other}", r =>   // E70
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	var other = st.FindUser(r.Route("other"))?.Username ?? r.Route("other");
	var last = st.PrivateMessages.Where(m => (m.From == r.Me.Username && m.To == other) || (m.From == other && m.To == r.Me.Username)).Select(m => m.Id).DefaultIfEmpty(0).Max();
	var t = st.Thread(r.Me.Username, other);
	t.DeletedUpTo = t.ReadUpTo = last;
	return Reply.Success();
});

// ==== Notifications and feed (E71–E73) =======================================================================

Map("GET", "api/v3/users/{me}/notifications", r =>   // E71
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	var all = st.NotificationsOf(r.Me).Where(st.EventAlive).ToList();
	var unread = all.Count(x => x.Id > r.Me.NotificationsReadUpTo);
	var items = all.AsEnumerable();
	if (r.Q("event_ids") is string ids) { var set = ids.Split(',').ToHashSet(); items = items.Where(x => set.Contains(x.Id.ToString())); }
	if (long.TryParse(r.Q("oldest_id"), out var oldest)) items = items.Where(x => x.Id > oldest);
	if (long.TryParse(r.Q("newest_id"), out var newest)) items = items.Where(x => x.Id < newest);
	var list = items.ToList();
	var page = list.Take(r.Int("limit", 20)).ToList();
	var more = list.Count > page.Count;
	string next = null;
	if (more)
	{
		var q = r.Http.Request.Query.Where(kv => kv.Key != "newest_id" && kv.Key != "oldest_id").ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
		q["newest_id"] = page[^1].Id.ToString();
		next = Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString(r.Base + r.Http.Request.Path.Value, q);
	}
	return new JsonObject
	{
		["feed"] = Reply.Array(page, x => st.EventJson(r, x, x.Id <= r.Me.NotificationsReadUpTo)),
		["hasMore"] = more,
		["unread"] = unread,
		["unreadTotal"] = unread,
		["nextUrl"] = next,
		["total"] = list.Count,
	};
});

Map("PUT", "api/v3/users/{me}/notifications", r =>   // E72
{
	if (CheckMe(r, "me") is JsonObject e) return e;
	if (r.Q("read") == "1") r.Me.NotificationsReadUpTo = st.Events.Select(x => x.Id).DefaultIfEmpty(0).Max();
	return Reply.Success();
});

Map("GET", "api/v3/users/{me}/feed", r =>   // E73
	CheckMe(r, "me") is JsonObject e ? e : FeedPage(r, st.FeedOf(r.Me), null));

// ==== Discover and home (E74–E78) ============================================================================

JsonObject Module(string type, JsonObject data) => new JsonObject { ["type"] = type, ["data"] = data };
JsonObject Items(Req r, IEnumerable<Story> stories) => new JsonObject { ["stories"] = Reply.Array(stories.Take(10), s => st.StoryJson(r, s, withParts: false)) };

Map("GET", "v4/home", r =>   // E74
{
	var modules = new JsonArray();
	var me = r.Me;
	if (me != null)
	{
		var recent = me.Positions.OrderByDescending(kv => kv.Value.LastRead).Select(kv => st.FindStory(kv.Key.ToString()))
			.Concat(me.Library.AsEnumerable().Reverse().Select(x => st.FindStory(x.StoryId.ToString()))).Where(s => s != null).Distinct().ToList();
		if (recent.Count > 0) modules.Add(Module("StoriesRecentlyRead", new JsonObject { ["items"] = Items(r, recent) }));
		foreach (var name in me.Following)
			if (st.FindUser(name) is User u && st.PublishedStories.Where(s => s.Owner == u.Username).OrderByDescending(s => s.ModifyDate).ToList() is { Count: > 0 } theirs)
				modules.Add(Module("StoriesByFollowedHub", new JsonObject { ["user"] = st.UserJson(r, u, brief: true), ["items"] = Items(r, theirs) }));
		var recommended = st.FilterStories(st.PublishedStories, "recommended", me).ToList();
		if (recommended.Count > 0) modules.Add(Module("StoriesRecommended", new JsonObject { ["items"] = Items(r, recommended) }));
		var hub = st.Users.Values.Where(u => u != me && !me.Following.Contains(u.Username) && st.PublishedStories.Any(s => s.Owner == u.Username))
			.OrderByDescending(u => st.FollowersOf(u).Count()).FirstOrDefault();
		if (hub != null) modules.Add(Module("HubRecommended", new JsonObject { ["user"] = st.UserJson(r, hub, brief: true), ["items"] = Items(r, st.PublishedStories.Where(s => s.Owner == hub.Username)) }));
	}
	modules.Add(Module("StoriesTop", new JsonObject { ["items"] = Items(r, st.FilterStories(st.PublishedStories, "featured", me)) }));
	modules.Add(Module("StoriesRecentlyUpdated", new JsonObject { ["items"] = Items(r, st.PublishedStories.OrderByDescending(s => s.ModifyDate)) }));
	foreach (var (tag, count) in st.TagCounts(st.PublishedStories).Take(2))
		modules.Add(Module("TagTop", new JsonObject { ["tag"] = st.TagJson(tag, count), ["items"] = Items(r, st.SearchStories("#" + tag)) }));
	var list = st.Lists.Values.Where(l => l.StoryIds.Count > 0).OrderByDescending(l => l.Featured).ThenByDescending(l => l.StoryIds.Count).FirstOrDefault();
	if (list != null) modules.Add(Module("ListCurated", new JsonObject { ["list"] = st.ListJson(r, list), ["items"] = Items(r, list.StoryIds.Select(id => st.FindStory(id.ToString())).Where(s => s != null)) }));
	return new JsonObject { ["modules"] = modules, ["nextUrl"] = null };
});

string LanguageOf(Req r) => r.Me?.LanguageId;

JsonObject Section(Req r, string id, string title, string subtitle, string listType, string url, bool featured) => new JsonObject
{
	["id"] = id,
	["title"] = title,
	["subtitle"] = subtitle ?? "",
	["elements"] = new JsonArray(),
	["url"] = url,
	["show"] = new JsonObject { ["title"] = true, ["categories"] = listType == "stories", ["more"] = true, ["readCount"] = listType == "stories", ["voteCount"] = listType == "stories" },
	["listType"] = listType,
	["featured"] = featured,
};

string StoriesUrl(Req r, IDictionary<string, string> q) =>
	Microsoft.AspNetCore.WebUtilities.QueryHelpers.AddQueryString(r.Base + "/api/v3/stories", q.Where(kv => kv.Value != null).ToDictionary(kv => kv.Key, kv => kv.Value));

Map("GET", "v4/discover", r =>   // E75
{
	var lang = LanguageOf(r);
	if (lang != null && !st.PublishedStories.Any(s => s.LanguageId == lang)) lang = null;
	var sections = new JsonArray();
	foreach (var d in st.Sections)
	{
		if (d.ListType == "users")
		{
			sections.Add(Section(r, d.Id, d.Title, d.Subtitle, "users", r.Base + "/sections/" + Uri.EscapeDataString(d.Id) + "/users", d.Featured));
			continue;
		}
		var q = new Dictionary<string, string> { ["filter"] = d.Filter, ["category"] = d.CategoryId, ["language"] = lang, ["query"] = d.Tag == null ? null : "#" + d.Tag, ["limit"] = "10" };
		var url = StoriesUrl(r, q);
		var any = st.FilterStories(st.SearchStories(q["query"]).Where(s => (d.CategoryId == null || s.Category.ToString() == d.CategoryId) && (lang == null || s.LanguageId == lang)), d.Filter, r.Me).Any();
		if (any) sections.Add(Section(r, d.Id, d.Title, d.Subtitle, "stories", url, d.Featured));
	}
	return sections;
});

JsonArray TopicSections(Req r, string key, string title, Dictionary<string, string> baseQuery, IEnumerable<Story> pool)
{
	var sections = new JsonArray();
	foreach (var (filter, name) in new[] { ("hot", "Hot"), ("new", "New"), ("complete", "Completed") })
		if (st.FilterStories(pool, filter, r.Me).Any())
			sections.Add(Section(r, key + "-" + filter, name + " in " + title, null, "stories", StoriesUrl(r, new Dictionary<string, string>(baseQuery) { ["filter"] = filter, ["limit"] = "10" }), filter == "hot"));
	if (pool.Any())
		sections.Add(Section(r, key + "-writers", "Writers in " + title, null, "users", r.Base + "/sections/" + Uri.EscapeDataString(key + "-writers") + "/users", false));
	return sections;
}

Map("GET", "v4/discover/category/{categoryId}", r =>   // E76
{
	var c = st.Categories.FirstOrDefault(x => x.Id == r.Route("categoryId"));
	if (c == null) return Reply.NotFound("Category");
	return TopicSections(r, "category-" + c.Id, c.Name, new Dictionary<string, string> { ["category"] = c.Id }, st.PublishedStories.Where(s => s.Category.ToString() == c.Id));
});

Map("GET", "v4/discover/tag/{tagName}", r =>   // E77
{
	var tag = r.Route("tagName").TrimStart('#');
	return TopicSections(r, "tag-" + tag, "#" + tag, new Dictionary<string, string> { ["query"] = "#" + tag }, st.SearchStories("#" + tag));
});

// E78: the users lists that discover sections point at (the stories lists are E24 URLs).
Map("GET", "sections/{id}/users", r =>
{
	var id = r.Route("id");
	IEnumerable<User> users;
	IEnumerable<Story> writing = null;
	if (id.StartsWith("category-") && id.EndsWith("-writers")) { var cat = id["category-".Length..^"-writers".Length]; writing = st.PublishedStories.Where(s => s.Category.ToString() == cat); }
	else if (id.StartsWith("tag-") && id.EndsWith("-writers")) writing = st.SearchStories("#" + id["tag-".Length..^"-writers".Length]);
	var section = st.Sections.FirstOrDefault(s => s.Id == id);
	if (writing != null)
		users = writing.GroupBy(s => s.Owner).OrderByDescending(g => g.Sum(st.VotesOf)).Select(g => st.FindUser(g.Key)).Where(u => u != null);
	else if (section != null && section.Filter == "new")
		users = st.Users.Values.OrderByDescending(u => u.CreateDate);
	else if (section != null)
		users = st.Users.Values.Where(u => st.PublishedStories.Any(s => s.Owner == u.Username)).OrderByDescending(u => st.FollowersOf(u).Count()).ThenBy(u => u.Username);
	else return Reply.NotFound("Section");
	if (r.Me != null) users = users.Where(u => u != r.Me);
	return State.Page(r, users, u => st.UserJson(r, u), "users", 10);
});

// ==== Search, categories, languages (E79–E82) ================================================================

Map("GET", "api/v3/autocomplete/{type}", r =>   // E79
{
	var term = (r.Q("term") ?? "").Trim().TrimStart('@');
	var items = new List<JsonObject>();
	if (r.Route("type") == "following_user")
	{
		var users = st.Users.Values.Where(u => u.Username.StartsWith(term, StringComparison.OrdinalIgnoreCase) || (u.Name ?? "").StartsWith(term, StringComparison.OrdinalIgnoreCase));
		if (r.Q("excludeMe") is "True" or "true" && r.Me != null) users = users.Where(u => u != r.Me);
		foreach (var u in users.OrderByDescending(u => r.Me?.Following.Contains(u.Username) == true).ThenBy(u => u.Username).Take(10))
			items.Add(new JsonObject { ["label"] = u.Username, ["value"] = u.Username, ["type"] = r.Me?.Following.Contains(u.Username) == true ? "following" : "user", ["image"] = st.Avatar(r, u), ["image_full"] = st.Avatar(r, u) });
		return new JsonArray(items.ToArray());
	}
	if (term.Length == 0) return new JsonArray();
	foreach (var (tag, _) in st.TagCounts(st.PublishedStories).Where(t => t.Tag.StartsWith(term.TrimStart('#'), StringComparison.OrdinalIgnoreCase)).Take(3))
		items.Add(new JsonObject { ["label"] = tag, ["value"] = tag, ["type"] = "term" });
	foreach (var s in st.PublishedStories.Where(s => State.Words(s.Title).Any(w => w.StartsWith(term.ToLowerInvariant())) || s.Title.StartsWith(term, StringComparison.OrdinalIgnoreCase)).OrderByDescending(st.ReadsOf).Take(5))
		items.Add(new JsonObject { ["label"] = s.Title, ["value"] = s.Id.ToString(), ["type"] = "story", ["image"] = st.StoryCover(r, s), ["image_full"] = st.StoryCover(r, s), ["category"] = st.Categories.FirstOrDefault(c => c.Id == s.Category.ToString())?.Name });
	foreach (var u in st.Users.Values.Where(u => u.Username.StartsWith(term, StringComparison.OrdinalIgnoreCase) || (u.Name ?? "").StartsWith(term, StringComparison.OrdinalIgnoreCase)).Take(5))
		items.Add(new JsonObject { ["label"] = u.Username, ["value"] = u.Username, ["type"] = "user", ["image"] = st.Avatar(r, u), ["image_full"] = st.Avatar(r, u) });
	return new JsonArray(items.ToArray());
});

Map("GET", "api/v3/search/recommended", r =>   // E80
{
	var terms = st.TagCounts(st.PublishedStories).Select(t => t.Tag).Take(10).ToList();
	return new JsonObject { ["search_terms"] = Reply.Strings(terms), ["total"] = terms.Count };
});

Map("GET", "api/v3/categories", r =>   // E81
{
	var role = r.Q("role");
	return Reply.Array(st.Categories.Where(c => string.IsNullOrEmpty(role) || c.Roles.Contains(role)), State.CategoryJson);
});

Map("GET", "api/v3/internal/languages", r => Reply.Array(st.Languages, l => st.LanguageJson(l.Id)));   // E82

// ==== Support, reports, analytics (E83–E85) ==================================================================

Map("GET", "v4/support/tree", r => st.SupportTree.DeepClone());   // E83

Map("POST", "v4/support/tickets", r =>   // E84
{
	if (r.Json == null) return Reply.Missing("ticket");
	var ticket = r.Json.DeepClone().AsObject();
	ticket["reportedId"] = r.Q("id");
	ticket["reporter"] = r.Me?.Username;
	ticket["received"] = Reply.Date(DateTime.UtcNow);
	st.Tickets.Add(ticket);
	return Reply.Success();
});

Map("POST", "v4/prometheus/event", r =>   // E85
{
	if (Req.Find(r.Json, "events") is not JsonArray events) return Reply.Missing("events");
	foreach (var ev in events)
	{
		st.AnalyticsEvents.Add(ev?.DeepClone());
		var name = Req.Find(ev, "name")?.ToString() ?? "";
		var details = Req.Find(ev, "details");
		var story = st.FindStory(Req.Find(details, "storyid", "story_id")?.ToString());
		var part = st.FindPart(Req.Find(details, "partid", "part_id")?.ToString());
		if (story == null || part == null || part.StoryId != story.Id) continue;
		if (name.EndsWith(":start"))
		{
			if (story.Owner != r.Me?.Username) part.ReadCount++;
			if (r.Me != null) SetPosition(r.Me, story, part.Id, null);
		}
	}
	return new JsonObject { ["code"] = 200 };
});

// ==== Story writing (E86–E94) ================================================================================

JsonObject FieldErrors(Dictionary<string, string> errors) => new JsonObject
{
	["errors"] = new JsonArray(errors.Select(kv => (JsonNode)new JsonObject { [kv.Key] = kv.Value }).ToArray()),
	["success"] = false,
	["error_count"] = errors.Count,
};

Dictionary<string, string> CheckStoryFields(Req r)
{
	var errors = new Dictionary<string, string>();
	if (string.IsNullOrWhiteSpace(r.F("title"))) errors["title"] = "Please give your story a title.";
	if (r.F("category1") != null && st.Categories.All(c => c.Id != r.F("category1")) && r.F("category1") != "0") errors["category1"] = "Please choose a category.";
	if (r.F("language") != null && st.Languages.All(l => l.Id != r.F("language"))) errors["language"] = "Please choose a language.";
	return errors;
}

Map("POST", "apiv2/newstory", r =>   // E86
{
	if (r.Me == null) return Reply.NotSignedIn();
	var errors = CheckStoryFields(r);
	if (errors.Count > 0) return FieldErrors(errors);
	Story s;
	if (r.F("groupid") is string groupId && groupId.Length > 0)
	{
		if (OwnStory(r, groupId, out var e) is not Story own) return e;
		s = own;
	}
	else
	{
		s = new Story { Id = st.NewStoryId(), Owner = r.Me.Username, Title = r.F("title").Trim(), Description = r.F("description") ?? "", LanguageId = r.F("language") ?? r.Me.LanguageId };
		if (int.TryParse(r.F("category1"), out var cat)) s.Category = cat;
		if (int.TryParse(r.F("copyright"), out var copyright)) s.Copyright = copyright;
		st.Stories[s.Id] = s;
	}
	var p = new Part { Id = st.NewPartId(), StoryId = s.Id, Title = r.F("part_title") ?? "", Draft = true };
	st.Parts[p.Id] = p;
	s.PartIds.Add(p.Id);
	s.ModifyDate = DateTime.UtcNow;
	return new JsonObject
	{
		["id"] = p.Id.ToString(),
		["groupid"] = s.Id.ToString(),
		["cover_url"] = st.StoryCover(r, s),
		["mature"] = s.Mature,
		["modify_date"] = Reply.Date(p.ModifyDate),
		["private"] = false,
		["rating"] = s.Mature ? 4 : 1,
		["ratingLocked"] = false,
		["story_url"] = r.Base + "/story/" + s.Id,
		["text_hash"] = State.TextHash(p.Text),
		["upload_msg"] = "Saved.",
		["errors"] = new JsonArray(),
		["success"] = true,
		["error_count"] = 0,
	};
});

Map("POST", "apiv2/editstorygroup", r =>   // E87
{
	if (OwnStory(r, r.F("id"), out var e) is not Story s) return e;
	var errors = CheckStoryFields(r);
	if (errors.Count > 0) return FieldErrors(errors);
	s.Title = r.F("title").Trim();
	if (r.F("description") != null) s.Description = r.F("description");
	if (int.TryParse(r.F("copyright"), out var copyright)) s.Copyright = copyright;
	if (r.F("language") != null) s.LanguageId = r.F("language");
	if (int.TryParse(r.F("category1"), out var cat)) s.Category = cat;
	if (r.F("complete") != null) s.Completed = r.Flag("complete");
	if (r.F("mature") != null) s.Mature = r.Flag("mature");
	if (r.F("textids") != null)
	{
		var order = State.ParseIds(r.F("textids")).Where(s.PartIds.Contains).Distinct().ToList();
		s.PartIds = order.Concat(s.PartIds.Where(id => !order.Contains(id))).ToList();
	}
	s.ModifyDate = DateTime.UtcNow;
	return new JsonObject { ["id"] = s.Id.ToString(), ["cover_url"] = st.StoryCover(r, s), ["errors"] = new JsonArray(), ["success"] = true, ["error_count"] = 0 };
});

Map("POST", "apiv2/editstory", r =>   // E88
{
	if (r.Me == null) return Reply.NotSignedIn();
	var p = st.FindPart(r.F("id"));
	if (p == null) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	if (OwnStory(r, p.StoryId.ToString(), out var e) is not Story s) return e;
	var errors = new Dictionary<string, string>();
	if (r.F("title") != null && string.IsNullOrWhiteSpace(r.F("title"))) errors["title"] = "Please give this part a title.";
	var youtube = r.F("youtube") ?? "";
	var videoId = youtube.Length == 0 ? "" : Regex.Match(youtube, @"(?:v=|youtu\.be/|embed/)([A-Za-z0-9_-]{6,})").Groups[1].Value;
	if (youtube.Length > 0 && videoId.Length == 0) errors["youtube"] = "That is not a YouTube address.";
	if (errors.Count > 0) return FieldErrors(errors);
	if (r.F("title") != null) p.Title = r.F("title").Trim();
	if (r.F("text") != null) p.Text = State.NumberParagraphs(r.F("text"));
	if (r.F("photos") != null) p.PhotoUrl = r.F("photos");
	if (r.F("youtube") != null) p.VideoId = videoId;
	if (r.F("language") != null && st.Languages.Any(l => l.Id == r.F("language"))) s.LanguageId = r.F("language");
	p.ModifyDate = s.ModifyDate = DateTime.UtcNow;
	if (r.F("publish") == "true" && p.Draft)
	{
		p.Draft = false;
		p.PublishDate = DateTime.UtcNow;
		st.AddEvent("Upload", r.Me.Username, story: s.Id, part: p.Id);
	}
	return EditResult(r, p);
});

Map("POST", "apiv2/editstorytags", r =>   // E89
{
	if (r.Me == null) return Reply.NotSignedIn();
	var p = st.FindPart(r.F("story_id"));
	var s = p == null ? st.FindStory(r.F("story_id")) : st.StoryOfPart(p);
	if (s == null) return Reply.NotFound("Story");
	if (OwnStory(r, s.Id.ToString(), out var e) == null) return e;
	var tags = (r.F("tag_value") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
		.Select(t => Regex.Replace(t.TrimStart('#').ToLowerInvariant(), @"\s+", "")).Where(t => t.Length > 0).Distinct().ToList();
	if (r.F("remove_old_tags") == "1") s.Tags = tags; else s.Tags = s.Tags.Union(tags).ToList();
	s.ModifyDate = DateTime.UtcNow;
	return Reply.Strings(s.Tags);
});

Map("POST", "apiv2/updatestorycover", r =>   // E90
{
	if (OwnStory(r, r.Q("id") ?? r.F("id"), out var e) is not Story s) return e;
	var bytes = Base64Image(r);
	if (bytes == null || bytes.Length == 0) return Reply.Invalid("No image was sent.");
	st.Images["cover/" + s.Id] = bytes;
	s.CoverDate = s.ModifyDate = DateTime.UtcNow;
	return st.StoryJson(r, s, drafts: true);
});

Map("GET", "apiv2/storytext", r =>   // E91
{
	var p = st.FindPart(r.Q("id"));
	if (p == null || (p.Draft && st.StoryOfPart(p).Owner != r.Me?.Username)) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	return new JsonObject { ["text"] = p.Text, ["text_hash"] = State.TextHash(p.Text) };
});

Map("POST", "apiv2/deletestory", r =>   // E92
{
	if (r.Me == null) return Reply.NotSignedIn();
	var p = st.FindPart(r.F("id"));
	if (p == null) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	if (OwnStory(r, p.StoryId.ToString(), out var e) is not Story s) return e;
	s.PartIds.Remove(p.Id);
	st.Parts.Remove(p.Id);
	foreach (var c in st.Comments.Values.Where(c => c.PartId == p.Id).ToList()) st.Comments.Remove(c.Id);
	st.Events.RemoveAll(x => x.PartId == p.Id);
	s.ModifyDate = DateTime.UtcNow;
	return Reply.Success();
});

Map("POST", "apiv2/deletestorygroup", r =>   // E93
{
	if (OwnStory(r, r.F("id"), out var e) is not Story s) return e;
	s.Deleted = true;
	st.RemoveStoryEverywhere(s.Id);
	return Reply.Success();
});

// Width and height of a JPEG or PNG, or zeros when the bytes are neither.
(int W, int H) ImageSize(byte[] b)
{
	if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
		return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
	for (var i = 2; b.Length > 1 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length;)
	{
		if (b[i] != 0xFF) break;
		var marker = b[i + 1];
		var len = (b[i + 2] << 8) | b[i + 3];
		if (marker is >= 0xC0 and <= 0xCF and not 0xC4 and not 0xC8 and not 0xCC)
			return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
		i += 2 + len;
	}
	return (0, 0);
}

Map("POST", "story_parts/{partId}/images", r =>   // E94
{
	if (r.Me == null) return Reply.NotSignedIn();
	var p = st.FindPart(r.Route("partId"));
	if (p == null) return Reply.Error(1020, "That part does not exist.", "StoryPartNotFound");
	if (OwnStory(r, p.StoryId.ToString(), out var e) == null) return e;
	var file = r.Files?.GetFile("photo") ?? r.Files?.FirstOrDefault();
	if (file == null) return Reply.Missing("photo");
	using var ms = new MemoryStream();
	file.CopyTo(ms);
	var bytes = ms.ToArray();
	var key = p.Id + "-" + DateTime.UtcNow.Ticks;
	st.Images["part/" + key] = bytes;
	var (w, h) = ImageSize(bytes);
	return new JsonObject { ["Count"] = 1, ["Urls"] = Reply.Strings(new[] { State.ImageUrl(r, "part", key) }), ["Widths"] = new JsonArray(w), ["Heights"] = new JsonArray(h) };
});

// Images the replies point at: uploaded ones, else the seed's placeholder.
Map("GET", "images/{kind}/{key}", r =>
{
	var kind = r.Route("kind");
	var key = r.Route("key");
	if (kind is "avatar" or "background" && st.FindUser(key) is User u) key = u.Id.ToString();
	var bytes = st.Images.TryGetValue(kind + "/" + key, out var b) ? b : st.PlaceholderImage;
	var type = bytes.Length > 1 && bytes[0] == 0x89 ? "image/png" : "image/jpeg";
	return new Raw { Bytes = bytes, ContentType = type };
});

// ==== Outside services (E95) =================================================================================

Map("POST", "rpc", r =>   // E95: the YouTube search, answered from the seeded videos
{
	var p = Req.Find(r.Json, "params") ?? r.Json;
	var query = (Req.Find(p, "queryString", "q", "query")?.ToString() ?? "").Trim();
	var pageSize = int.TryParse(Req.Find(p, "maxResults")?.ToString(), out var m) && m > 0 ? m : 50;
	// The page token is read here as the decimal offset of the first result, and the nextPageToken
	// below is written the same way, so a token only means something to this stub; YouTube's own
	// search returns opaque token strings, not offsets.
	var start = int.TryParse(Req.Find(p, "pageToken")?.ToString(), out var t) ? t : 0;
	var words = State.Words(query).ToList();
	var found = st.Videos.Where(v => words.All(w => State.Words(v.Title + " " + v.Description + " " + v.ChannelTitle).Any(x => x.StartsWith(w)))).ToList();
	var page = found.Skip(start).Take(pageSize).ToList();
	JsonObject Thumb(string size, int w, int h, string file) => new JsonObject { ["url"] = "https://img.youtube.com/vi/" + size + "/" + file, ["width"] = w, ["height"] = h };
	var result = new JsonObject
	{
		["kind"] = "youtube#searchListResponse",
		["etag"] = "\"" + State.TextHash(query + start) + "\"",
		["pageInfo"] = new JsonObject { ["totalResults"] = found.Count, ["resultsPerPage"] = pageSize },
		["items"] = Reply.Array(page, v => new JsonObject
		{
			["kind"] = "youtube#searchResult",
			["etag"] = "\"" + State.TextHash(v.VideoId) + "\"",
			["id"] = new JsonObject { ["kind"] = "youtube#video", ["videoId"] = v.VideoId },
			["snippet"] = new JsonObject
			{
				["publishedAt"] = v.PublishedAt, ["channelId"] = v.ChannelId, ["title"] = v.Title, ["description"] = v.Description,
				["thumbnails"] = new JsonObject { ["default"] = Thumb(v.VideoId, 120, 90, "default.jpg"), ["medium"] = Thumb(v.VideoId, 320, 180, "mqdefault.jpg"), ["high"] = Thumb(v.VideoId, 480, 360, "hqdefault.jpg") },
				["channelTitle"] = v.ChannelTitle, ["liveBroadcastContent"] = "none",
			},
		}),
	};
	if (start + pageSize < found.Count) result["nextPageToken"] = (start + pageSize).ToString();
	return new JsonObject { ["id"] = Req.Find(r.Json, "id")?.DeepClone() ?? "gapiRpc", ["result"] = result };
});

// Anything else is not part of the API.
app.MapFallback(async (HttpContext c) =>
{
	c.Response.StatusCode = StatusCodes.Status404NotFound;
	await Reply.Write(c, Reply.Error(1001, "Unknown API endpoint: " + c.Request.Method + " " + c.Request.Path, "InvalidApiEndpoint"));
});

app.Run();
