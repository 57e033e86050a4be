// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): signs the player in at once and
// answers the Graph calls the game makes, a frame later, from facebook.txt: a line a player
// (id, first name, last name, score, tab-separated), the signed-in player first. A new store holds
// that player alone. Feed and AppRequest print what would be posted. No network is used.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

public class FBResult {
	public string Text;
	public string Error;
	public Texture Texture;
}

public static class FbDebug {
	public static void Log(string message){ Debug.Log(message); }
}

public static class FB {
	const string file = "facebook.txt";
	public static bool IsLoggedIn;
	public static string UserId;
	public static string failing; // set by a test: Graph calls to this path answer with an error

	static List<string[]> players(){
		if(!File.Exists(file)) File.WriteAllText(file, "1000\tGuest\tPlayer\t0\n");
		return File.ReadAllLines(file).Select(l => l.Split('\t')).ToList();
	}

	public static void Init(InitDelegate onInitComplete){ engine.answer(() => onInitComplete()); }

	public static void Login(string scope, FacebookDelegate callback){
		IsLoggedIn = true;
		UserId = players()[0][0];
		engine.answer(() => callback(new FBResult { Text = "{}" }));
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null){
		List<string[]> all = players();
		string path = query.Split('?')[0];
		FBResult r = new FBResult();
		if(path == failing){
			r.Error = "cannot reach " + path;
		}else if(method == Facebook.HttpMethod.POST && path == "/me/scores"){
			all[0][3] = formData["score"];
			File.WriteAllLines(file, all.Select(p => string.Join("\t", p)));
			r.Text = "true";
		}else if(path == "/me/"){
			r.Text = JsonSerializer.Serialize(new { id = all[0][0], first_name = all[0][1], last_name = all[0][2] });
		}else if(path.EndsWith("/picture")){
			string id = path.Split('/')[1];
			string[] p = id == "me" ? all[0] : all.FirstOrDefault(q => q[0] == id);
			if(p == null) r.Error = "no such user " + id;
			else r.Texture = new Texture { name = "picture of " + p[1] + " " + p[2] };
		}else if(path == "/app/scores"){
			r.Text = JsonSerializer.Serialize(new { data = all.OrderByDescending(p => int.Parse(p[3])).Select(p => new { score = int.Parse(p[3]), user = new { id = p[0], name = p[1] + " " + p[2] } }) });
		}else{
			r.Error = "unknown query " + query;
		}
		engine.answer(() => callback(r));
	}

	public static void Feed(string linkCaption = "", string link = "", string linkName = "", string picture = ""){
		Debug.Log("Facebook feed: " + linkCaption + " (" + linkName + " " + link + ")");
	}

	public static void AppRequest(string message, string title = "", FacebookDelegate callback = null){
		Debug.Log("Facebook app request: " + title + ": " + message);
		if(callback != null) engine.answer(() => callback(new FBResult { Text = "{}" }));
	}
}

namespace Facebook {
	public enum HttpMethod { GET, POST }
}

namespace Facebook.MiniJSON {
	/// <summary>Hands on to System.Text.Json: objects as Dictionary, arrays as List, numbers as long or double.</summary>
	public static class Json {
		public static object Deserialize(string json){ return value(JsonDocument.Parse(json).RootElement); }

		static object value(JsonElement e){
			switch(e.ValueKind){
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => value(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(value).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
