// Stand-in for the Facebook SDK for Unity (a sign-in service and a game server, not rebuilt):
// it answers from a local JSON data file, GAME_FB_DATA or facebook-data.json next to this assembly.
// Every callback runs on a later frame (UnityEngine.Engine.Later), never inside the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

// Like the SDK, FB lives in the global namespace (some scripts use it without "using Facebook").
public static class FB
{
	class User
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public List<string> Friends { get; set; }
		public long? Score { get; set; }
	}

	class Data
	{
		public string AppId { get; set; }
		public string Player { get; set; }
		public List<User> Users { get; set; }
	}

	static Data data;

	/// <summary>Every post made (FB.Feed or POST me/feed), with its fields and its "id".</summary>
	public static readonly List<Dictionary<string, string>> Posts = new List<Dictionary<string, string>>();

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get { return IsLoggedIn ? Graph.Player : ""; } }
	public static string AppId { get { return Graph.AppId; } }

	static Data Graph
	{
		get
		{
			if (data == null)
			{
				string path = Environment.GetEnvironmentVariable("GAME_FB_DATA");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "facebook-data.json");
				data = JsonSerializer.Deserialize<Data>(File.ReadAllText(path),
					new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
				data.Users = data.Users ?? new List<User>();
				foreach (User u in data.Users) u.Friends = u.Friends ?? new List<string>();
			}
			return data;
		}
	}

	/// <summary>
	/// onHideUnity and authResponse are ignored, so onHideUnity is never called; the SDK calls it
	/// when its own overlay hides or shows the game.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (onInitComplete != null) Engine.Later(() => onInitComplete());
	}

	/// <summary>
	/// The scope is ignored: no permissions are asked for or checked, and no login dialog appears.
	/// Whether sign-in succeeds depends only on the data file naming a player.
	/// </summary>
	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Engine.Later(() =>
		{
			IsLoggedIn = Graph.Player != null;
			FBResult result = IsLoggedIn
				? new FBResult(JsonSerializer.Serialize(new { is_logged_in = true, user_id = Graph.Player }))
				: Fail("No player to sign in");
			if (callback != null) callback(result);
		});
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	/// <summary>
	/// Nothing is reported to any server, and the answer is always "true".
	/// </summary>
	public static void PublishInstall(FacebookDelegate callback = null)
	{
		Answer(callback, new FBResult("true"));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Answer(callback, Query(query, method, formData));
	}

	/// <summary>
	/// No feed dialog is shown, unlike the SDK: the post is recorded at once, and properties is
	/// ignored.
	/// </summary>
	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
		string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null)
	{
		if (!IsLoggedIn) { Answer(callback, Fail("Not logged in")); return; }
		var fields = new Dictionary<string, string>
		{
			{ "to", toId }, { "link", link }, { "name", linkName }, { "caption", linkCaption },
			{ "description", linkDescription }, { "picture", picture }, { "source", mediaSource },
			{ "action_name", actionName }, { "action_link", actionLink }, { "ref", reference },
		};
		Answer(callback, Post(fields, "FB.Feed: " + Join(linkName, linkCaption, linkDescription)));
	}

	static FBResult Query(string query, HttpMethod method, Dictionary<string, string> formData)
	{
		if (!IsLoggedIn) return Fail("Not logged in");

		// Parameters: the query string of the path, then the dictionary.
		string path = query ?? "";
		var args = new Dictionary<string, string>();
		int q = path.IndexOf('?');
		if (q >= 0)
		{
			foreach (string pair in path.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				args[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
			}
			path = path.Substring(0, q);
		}
		if (formData != null) foreach (var kv in formData) args[kv.Key] = kv.Value;

		string[] parts = path.Trim('/').Split('/');
		bool isMe = parts[0] == "me";
		string id = isMe ? Graph.Player : parts[0];
		string edge = parts.Length == 2 ? parts[1] : null;
		User me = Find(Graph.Player);
		string value;

		if (method == HttpMethod.GET && edge == "scores" && parts[0] == Graph.AppId)
		{
			var rows = Graph.Users.Where(u => u.Score != null).OrderByDescending(u => u.Score.Value)
				.Select(u => new { user = new { id = u.Id, name = u.Name }, score = u.Score.Value });
			return new FBResult(JsonSerializer.Serialize(new { data = rows }));
		}
		if (method == HttpMethod.GET && edge == "scores")
		{
			User u = Find(id);
			var rows = u == null || u.Score == null ? new object[0]
				: new object[] { new { user = new { id = u.Id, name = u.Name }, score = u.Score.Value } };
			return new FBResult(JsonSerializer.Serialize(new { data = rows }));
		}
		if (method == HttpMethod.POST && isMe && edge == "scores" && me != null
			&& args.TryGetValue("score", out value) && long.TryParse(value, out long score))
		{
			me.Score = score;
			return new FBResult("true");
		}
		if (method == HttpMethod.GET && isMe && parts.Length == 1 && me != null && args.TryGetValue("fields", out value))
		{
			if (value == "name")
				return new FBResult(JsonSerializer.Serialize(new { id = me.Id, name = me.Name }));
			if (value == "friends.fields(name,id)")
			{
				var friends = me.Friends.Select(Find).Where(f => f != null).Select(f => new { id = f.Id, name = f.Name });
				return new FBResult(JsonSerializer.Serialize(new { id = me.Id, friends = new { data = friends } }));
			}
		}
		if (method == HttpMethod.GET && edge == "picture")
			return new FBResult("", null, new Texture2D(Size(args, "width"), Size(args, "height")));
		if (method == HttpMethod.POST && isMe && edge == "feed")
		{
			string message;
			if (!args.TryGetValue("message", out message))
				message = Join(args.GetValueOrDefault("name"), args.GetValueOrDefault("caption"), args.GetValueOrDefault("description"));
			return Post(new Dictionary<string, string>(args), "FB.API me/feed: " + message);
		}
		return Fail("Unsupported request: " + method + " " + query);
	}

	static FBResult Post(Dictionary<string, string> fields, string line)
	{
		string id = Graph.Player + "_" + (Posts.Count + 1);
		fields["id"] = id;
		Posts.Add(fields);
		Debug.Log(line);
		return new FBResult(JsonSerializer.Serialize(new { id = id }));
	}

	static User Find(string id)
	{
		return Graph.Users.FirstOrDefault(u => u.Id == id);
	}

	static int Size(Dictionary<string, string> args, string key)
	{
		string s;
		int n;
		return args.TryGetValue(key, out s) && int.TryParse(s, out n) ? n : 50;
	}

	static string Join(params string[] parts)
	{
		return string.Join(" / ", parts.Where(p => !string.IsNullOrEmpty(p)));
	}

	static FBResult Fail(string error)
	{
		return new FBResult(null, error);
	}

	static void Answer(FacebookDelegate callback, FBResult result)
	{
		if (callback != null) Engine.Later(() => callback(result));
	}
}
