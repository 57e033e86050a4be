// Plays the part of Unity's player: builds the scenes (scenes.cs), runs the frames and passes on the
// typed commands, one a line: wait S, click NAME, click X_Y, hover X_Y, quit. Prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class host {
	static GameObject hovered;

	public static void Main(string[] args){
		Console.Write(start(args.Length > 0 ? args[0] : "splash"));
		string line;
		while(!engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(run(line));
	}

	public static string start(string scene){
		engine.reset();
		engine.build = scenes.build;
		engine.levels = scenes.levels;
		engine.load(scene);
		engine.frame();
		return screen();
	}

	public static string run(string command){
		string[] words = command.Trim().Split(' ');
		if(words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
			for(int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) engine.frame();
		}else if(words.Length == 2 && (words[0] == "click" || words[0] == "hover")){
			GameObject target = find(words[1]);
			if(words[0] == "hover"){
				hovered?.SendMessage("OnHover", false);
				(hovered = target)?.SendMessage("OnHover", true);
			}else if(target != null) target.SendMessage("OnClick");
			else GUILayout.clicked = words[1];
			engine.frame();
			if(GUILayout.clicked != null){
				GUILayout.clicked = null;
				return "nothing named " + words[1] + " to click\n";
			}
		}else return "commands: wait S, click NAME, click X_Y, hover X_Y, quit\n";
		return screen();
	}

	static GameObject find(string name){
		string[] xy = name.Split('_');
		if(engine.scene == "gamefield" && xy.Length == 2 && int.TryParse(xy[0], out int x) && int.TryParse(xy[1], out int y))
			return x >= 0 && y >= 0 && x < map.fieldHorizontal && y < map.fieldVertical ? map.GameItems[x, y] : null;
		return engine.all().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	static string path(GameObject g){ return (g.transform.parent == null ? "" : g.transform.parent.gameObject.name + "/") + g.name; }

	public static string screen(){
		StringBuilder s = new StringBuilder("== " + engine.scene + " ==\n");
		List<GameObject> shown = engine.all().Where(g => g.activeInHierarchy).ToList();
		foreach(GameObject g in shown){
			foreach(UILabel l in g.components.OfType<UILabel>()) s.AppendLine(path(g) + ": " + l.text.Replace("\n", " / "));
			foreach(UITexture t in g.components.OfType<UITexture>().Where(t => t.mainTexture != null)) s.AppendLine(path(g) + " shows " + t.mainTexture.name);
		}
		IEnumerable<GameObject> buttons = shown.Where(g => g.GetComponent<UIButton>() != null || g.GetComponent<ModifierSelection>() != null);
		s.AppendLine("buttons: " + string.Join(", ", buttons.Select(g => g.name + (g.GetComponent<ModifierSelection>()?.state == true ? " (on)" : ""))));
		UIManager ui = GameObject.FindWithTag("UI")?.GetComponent<UIManager>();
		if(ui != null && ui.lvlBar.activeInHierarchy)
			s.AppendLine("shards shown: " + ui.shards.Count(x => x.enabled) + ", XP bar width: " + ui.lvlBar.GetComponent<xpbar>().bar.width);
		GameObject splash = shown.FirstOrDefault(g => g.name == "Splash");
		if(splash != null) s.AppendLine("splash brightness: " + splash.GetComponent<SpriteRenderer>().color.r.ToString("0.00", CultureInfo.InvariantCulture));
		if(engine.scene == "gamefield") field(s);
		foreach(string line in GUILayout.lines) s.AppendLine("gui: " + line);
		foreach(string line in Debug.logged) s.AppendLine("log: " + line);
		Debug.logged.Clear();
		return s.ToString();
	}

	// the grid from the top row down: each item's type (. once cleared), b t r c e for its modifier, $ for a coin
	static void field(StringBuilder s){
		for(int y = map.fieldVertical - 1; y >= 0; y--){
			s.Append(y + " |");
			for(int x = 0; x < map.fieldHorizontal; x++){
				item it = map.GameItems[x, y].GetComponent<item>();
				s.Append(" " + (it.isActive() ? it.getItemType().ToString() : ".") + (it.modifier > 0 ? "btrce"[it.modifier - 1] : it.coinActive ? '$' : ' ') + " ");
			}
			s.AppendLine();
		}
		s.AppendLine("    " + string.Join("   ", Enumerable.Range(0, map.fieldHorizontal)) + "   (b bomb, t time, r row, c color, e borders, $ coin)");
		foreach(GameObject g in map.GameItems)
			if(g.transform.localScale.x > 1.01f) s.AppendLine("enlarged: " + g.GetComponent<item>().getUniqueID());
		float alpha = map.GameItems[0, 0].GetComponentInChildren<SpriteRenderer>().color.a;
		if(alpha < 1) s.AppendLine("field faded to alpha " + alpha.ToString("0.00", CultureInfo.InvariantCulture));
		if(Camera.main.transform.position.x != 0 || Camera.main.transform.position.y != 0) s.AppendLine("camera shaking");
	}
}
