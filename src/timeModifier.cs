using System.Collections.Generic;

public class timeModifier {
	public static void modify(List<string> currList){
		timer.addTime(5);
	}
}
