using System.Collections.Generic;
using System.Linq;

// the five modifiers, numbered 1 bomb, 2 time, 3 row, 4 color, 5 borders
public static class ReadWriteModifiers {
	public static List<myModifier> myModifiers = new List<myModifier>();

	public static void createModifiers(){
		myModifiers.Clear();
		for(int i = 0; i < 5; i++)
			myModifiers.Add(new myModifier());
	}

	// counts as "n,n,n,n,n"
	public static void updateModifiersFromString(string counts){
		string[] parts = counts.Split(',');
		for(int i = 0; i < myModifiers.Count; i++)
			myModifiers[i].modifierCount = int.Parse(parts[i]);
	}

	public static string getModifiersAsString(){
		return string.Join(",", myModifiers.Select(m => m.modifierCount));
	}

	public static void addModifierCount(int nr, int count){
		myModifiers[nr-1].modifierCount += count;
	}

	public static int getTotalModifierCount(){
		return myModifiers.Sum(m => m.modifierCount);
	}

	public static void setActive(int nr, bool active){
		myModifiers[nr-1].active = active;
	}

	public static void disableAll(){
		foreach(myModifier m in myModifiers)
			m.active = false;
	}

	// playing uses one of each active modifier
	public static void setNewModifierCounts(){
		foreach(myModifier m in myModifiers.Where(m => m.active))
			m.modifierCount -= 1;
	}

	// one entry per modifier: its number when active, else 0
	public static List<int> getActiveModifierList(){
		return myModifiers.Select((m, i) => m.active ? i + 1 : 0).ToList();
	}
}
