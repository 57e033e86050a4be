using System.Collections.Generic;

public class bordersModifier {
	// adds every item on the field's outer edge
	public static void modify(List<string> currList){
		for(int x = 0; x < map.fieldHorizontal; x++)
			for(int y = 0; y < map.fieldVertical; y++)
				if(x == 0 || y == 0 || x == map.fieldHorizontal-1 || y == map.fieldVertical-1)
					items.add(currList, x, y);
	}
}
