// Stand-in for the game's web server (a game's server, not rebuilt): answers user.php and save.php
// under /api/ from gameserver.txt, a line a player (id*level*xp*coins*modifiers). No network is used.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class gameserver {
	const string api = "http://www.puzzlegame.example/api/", file = "gameserver.txt";
	public static bool down; // set by a test: the server answers nothing, as when it cannot be reached

	/// <summary>The page's answer to a WWW request, or null for a page it does not serve.</summary>
	public static string answer(string url, WWWForm form){
		if(down) return null;
		List<string[]> players = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('*')).ToList() : new List<string[]>();
		if(url == api + "save.php"){
			Dictionary<string, string> f = form.fields;
			players.RemoveAll(p => p[0] == f["user_id"]);
			players.Add(new[] { f["user_id"], f["user_lvl"], f["user_xp"], f["coins"], f["modifiers"] });
			File.WriteAllLines(file, players.Select(p => string.Join("*", p)));
			return "saved";
		}
		if(!url.StartsWith(api + "user.php?user_id=")) return null;
		string id = url.Substring(url.IndexOf('=') + 1).Split('&')[0];
		string[] player = players.FirstOrDefault(p => p[0] == id) ?? new[] { id, "1", "0", "0", "0,0,0,0,0" };
		int lvl = int.Parse(player[1]);
		return string.Join("*", id, "", player[1], player[2], 100 + 50 * (lvl - 1), player[3], player[4]);
	}
}
