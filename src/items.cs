using UnityEngine;
using System.Collections.Generic;

public class items {

	// finds every group of three or more active items of one type joined side by side, lets the
	// modifiers in a group widen it, and marks all of them found
	public static bool check(){
		List<List<string>> groups = new List<List<string>>();
		HashSet<string> seen = new HashSet<string>();
		foreach(GameObject go in map.GameItems){
			item first = go.GetComponent<item>();
			if(!first.isActive() || !seen.Add(first.getUniqueID())) continue;
			List<string> group = new List<string>{ first.getUniqueID() };
			for(int i = 0; i < group.Count; i++){
				item curr = get(group[i]);
				foreach(int[] d in new int[][]{ new[]{0,1}, new[]{1,0}, new[]{0,-1}, new[]{-1,0} }){
					item next = get(curr.getX() + d[0], curr.getY() + d[1]);
					if(next != null && next.isActive() && next.getItemType() == first.getItemType() && seen.Add(next.getUniqueID()))
						group.Add(next.getUniqueID());
				}
			}
			if(group.Count >= 3)
				groups.Add(group);
		}
		foreach(List<string> group in groups)
			foreach(string id in group.ToArray())
				if(get(id).modifier > 0)
					modifiers.checkModifier(group, get(id).modifier);
		foreach(List<string> group in groups)
			foreach(string id in group)
				get(id).Found();
		return groups.Count > 0;
	}

	public static item get(string id){
		string[] xy = id.Split('_');
		return get(int.Parse(xy[0]), int.Parse(xy[1]));
	}

	// null outside the field
	public static item get(int x, int y){
		if(x < 0 || y < 0 || x >= map.fieldHorizontal || y >= map.fieldVertical) return null;
		return map.GameItems[x,y].GetComponent<item>();
	}

	// adds the item at x, y to the list once
	public static void add(List<string> list, int x, int y){
		item it = get(x, y);
		if(it != null && !list.Contains(it.getUniqueID()))
			list.Add(it.getUniqueID());
	}
}
