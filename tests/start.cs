/*
 * Checks what a player sees on starting: the splash brightening before the main menu opens, and
 * the menu showing a new player's progress or values saved in PlayerPrefs. The rules class checks
 * which groups items.check clears and how modifier counts are stored, chosen and used.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class start : play {
	[Fact]
	public void splash_fades_into_the_main_menu_of_a_new_player(){
		Assert.Contains("splash brightness: 0.03", host.start("splash"));
		Assert.Contains("splash brightness: 0.77", run("wait 0.5"));
		string menu = run("wait 5");
		foreach(string shown in new[] { "== mainmenu ==", "Level: 1\n", "LevelProcent: 0%", "Coins: 0\n", "shards shown: 5, XP bar width: 20", "HighScore: 0\n" })
			Assert.Contains(shown, menu);
	}

	[Fact]
	public void main_menu_shows_the_saved_progress(){
		PlayerPrefs.SetInt("lvl", 3);
		PlayerPrefs.SetInt("curr_xp", 100);
		PlayerPrefs.SetInt("coins", 40);
		PlayerPrefs.SetInt("score", 900);
		host.start("splash");
		string menu = run("wait 6");
		// A saved 100 xp at level 3 is half of 200, shown as 50% and a bar width of 120, against
		// 20 at 0%.
		foreach(string shown in new[] { "Level: 3\n", "LevelProcent: 50%", "Coins: 40\n", "XP bar width: 120", "HighScore: 900\n" })
			Assert.Contains(shown, menu);
	}
}

public class rules : play {
	[Fact]
	public void three_joined_side_by_side_clear_and_a_diagonal_does_not(){
		host.start("gamefield");
		field(2, 1, 0, 2, 0, 2, 1);
		Assert.True(items.check());
		Assert.Equal(new[] { "1_0", "2_0", "2_1" }, map.GameItems.Cast<GameObject>().Select(g => g.GetComponent<item>()).Where(i => !i.isActive()).Select(i => i.getUniqueID()).OrderBy(id => id));
	}

	[Fact]
	public void a_pair_does_not_clear(){
		host.start("gamefield");
		// Cell (1,0) already has type 2 in play's pattern, (1 + 0) % 6 + 1, so this makes a pair
		// with (2,0).
		field(2, 2, 0);
		Assert.False(items.check());
		Assert.True(at(1, 0).isActive() && at(2, 0).isActive());
	}

	[Fact]
	public void a_modifier_in_a_group_widens_it(){
		host.start("gamefield");
		field(2, 1, 0, 2, 0, 3, 0);
		at(2, 0).setModifier(1);
		Assert.True(items.check());
		Assert.False(at(1, 1).isActive() || at(3, 1).isActive() || at(2, 1).isActive());
		Assert.True(at(5, 0).isActive() && at(0, 2).isActive());
	}

	[Fact]
	public void modifier_counts_are_read_back_used_and_listed(){
		ReadWriteModifiers.createModifiers();
		ReadWriteModifiers.updateModifiersFromString("1,2,3,4,5");
		Assert.Equal("1,2,3,4,5", ReadWriteModifiers.getModifiersAsString());
		ReadWriteModifiers.setActive(2, true);
		ReadWriteModifiers.setActive(4, true);
		// setActive(k) marks position k - 1 and the list holds k there. setNewModifierCounts then
		// takes one from each marked count: 2 to 1 and 4 to 3.
		Assert.Equal(new[] { 0, 2, 0, 4, 0 }, ReadWriteModifiers.getActiveModifierList());
		ReadWriteModifiers.setNewModifierCounts();
		Assert.Equal("1,1,3,3,5", ReadWriteModifiers.getModifiersAsString());
		ReadWriteModifiers.disableAll();
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, ReadWriteModifiers.getActiveModifierList());
	}
}
