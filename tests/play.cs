using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from a fresh player: no PlayerPrefs, Facebook store or game-server store
public class play {
	public play(){
		foreach(string file in new[] { "playerprefs.txt", "facebook.txt", "gameserver.txt" }) File.Delete(file);
		gameserver.down = false;
		FB.failing = null;
	}

	// runs the commands through the host and gives the last screen
	protected static string run(params string[] commands){
		string screen = "";
		foreach(string command in commands) screen = host.run(command);
		return screen;
	}

	protected static item at(int x, int y){ return map.GameItems[x, y].GetComponent<item>(); }

	// lays a field where no two neighbours are alike, without modifiers or coins, then sets the cells (x, y pairs) to a type
	protected static void field(int type, params int[] cells){
		for(int x = 0; x < map.fieldHorizontal; x++)
			for(int y = 0; y < map.fieldVertical; y++){
				at(x, y).setType((x + 2 * y) % 6 + 1);
				at(x, y).setModifier(0);
				at(x, y).coinActive = false;
			}
		for(int i = 0; i < cells.Length; i += 2) at(cells[i], cells[i + 1]).setType(type);
	}

	// a round from the main menu that clears one column of nine with a coin on it, for 1260 points
	protected static string playRound(){
		UserManager.coinsToBeAdded = 0;
		PlayerPrefs.SetInt("curr_xp", 100);
		PlayerPrefs.SetInt("score", 100);
		host.start("mainmenu");
		run("wait 0.3", "click Next");
		field(5, 0, 0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7, 0, 8);
		at(0, 4).setCoin();
		run("wait 1.2");
		field(0);
		return run("wait 16");
	}
}
