// Stand-in for the Facebook SDK and its sign-in and sharing service, which are not rebuilt:
// written from its callers. Sign-in takes the account the device holds (the host sets it).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET }

	public class FBResult {
		public readonly string Text, Error;

		public FBResult(string text, string error) {
			Text = text;
			Error = error;
		}
	}

	public static class FB {
		/// <summary>The account the device holds, or none.</summary>
		public static string deviceId, deviceName;
		public static bool IsLoggedIn;
		/// <summary>The last post made through Feed.</summary>
		public static string lastPost;
		static string userId, userName;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse = null) {
			onInitComplete();
		}
		public static void Login(string scope, FacebookDelegate callback) {
			if (deviceId == null) {
				callback(new FBResult(null, "no account on this device"));
				return;
			}
			IsLoggedIn = true;
			userId = deviceId;
			userName = deviceName;
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "user_id", userId } }), null));
		}
		/// <summary>Answers "me?fields=..." with the signed-in account's id and name.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate callback) {
			if (!IsLoggedIn || !query.StartsWith("me")) {
				callback(new FBResult(null, IsLoggedIn ? "unknown query " + query : "not signed in"));
				return;
			}
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", userId }, { "name", userName } }), null));
		}
		public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null) {
			if (!IsLoggedIn) {
				callback(new FBResult(null, "not signed in"));
				return;
			}
			lastPost = userName + ": " + linkName + " " + link;
			Console.WriteLine("[facebook] post by " + lastPost);
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", userId + "_" + Guid.NewGuid().ToString("N") } }), null));
		}
	}
}

namespace Facebook.MiniJSON {
	/// <summary>
	/// JSON text to objects as Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, number,
	/// bool or null; handed on to System.Text.Json.
	/// </summary>
	public static class Json {
		public static object Deserialize(string json) {
			if (json == null) {
				return null;
			}
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return Read(document.RootElement);
			}
		}

		static object Read(JsonElement element) {
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject()) {
					dict[property.Name] = Read(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) {
					list.Add(Read(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long whole;
				return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
