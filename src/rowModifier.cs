using System.Collections.Generic;

public class rowModifier {
	// adds every item on the same horizontal line as one in the list
	public static void modify(List<string> currList){
		foreach(string id in currList.ToArray())
			for(int x = 0; x < map.fieldHorizontal; x++)
				items.add(currList, x, items.get(id).getY());
	}
}
