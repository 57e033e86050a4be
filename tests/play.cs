using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from a fresh player: no PlayerPrefs, Facebook store or game-server store
public class play {
	public play(){
		foreach(string file in new[] { "playerprefs.txt", "facebook.txt", "gameserver.txt" }) File.Delete(file);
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
}
