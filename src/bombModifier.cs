using System.Collections.Generic;

public class bombModifier {
	// adds every item next to one in the list, diagonals included
	public static void modify(List<string> currList){
		foreach(string id in currList.ToArray()){
			item it = items.get(id);
			for(int x = -1; x <= 1; x++)
				for(int y = -1; y <= 1; y++)
					items.add(currList, it.getX() + x, it.getY() + y);
		}
	}
}
