using System.Collections.Generic;

public class colorModifier {
	// adds every item of the group's type
	public static void modify(List<string> currList){
		int type = items.get(currList[0]).getItemType();
		for(int x = 0; x < map.fieldHorizontal; x++)
			for(int y = 0; y < map.fieldVertical; y++)
				if(items.get(x, y).getItemType() == type)
					items.add(currList, x, y);
	}
}
