/*
 * Plays the game field directly: tests lay a known field with play's helpers, let simulated time
 * run, and read back map.GameItems, where cleared() counts the items no longer active. They cover
 * starting a round, turning the four items around a clicked cell, hover scaling, clearing with
 * sliding, refill, scoring and coins, and what each modifier clears. The end class checks the
 * stats a finished round saves and the menu after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class round : play {
	static int cleared(){ return map.GameItems.Cast<GameObject>().Count(g => !g.GetComponent<item>().isActive()); }

	[Fact]
	public void next_uses_a_shard_and_opens_a_new_field(){
		host.start("mainmenu");
		string field = run("click Next");
		Assert.Contains("UI Root/Timer: 10\nUI Root/Score: 0\n", field);
		Assert.Contains("analytics: screen Game Field", field);
		// 63 items, seven columns of nine, all of the six plain types.
		Assert.Equal(63, map.GameItems.Cast<GameObject>().Count(g => g.GetComponent<item>().getItemType() is >= 1 and <= 6));
		Assert.NotEqual("", PlayerPrefs.GetString("shards", ""));
		Assert.Contains("UI Root/Timer: 9\n", run("wait 1.5"));
	}

	[Fact]
	public void a_click_turns_the_four_around_clockwise_but_not_on_the_border_while_refilling_or_after_time(){
		host.start("gamefield");
		field(0);
		GameObject top = map.GameItems[3, 5], right = map.GameItems[4, 4], bottom = map.GameItems[3, 3], left = map.GameItems[2, 4];
		run("click 3_4");
		// Clockwise: left goes to top, top to right, right to bottom and bottom to left.
		Assert.Equal(new[] { left, top, right, bottom }, new[] { map.GameItems[3, 5], map.GameItems[4, 4], map.GameItems[3, 3], map.GameItems[2, 4] });
		GameObject[,] before = (GameObject[,])map.GameItems.Clone();
		run("click 0_4", "click 3_8");
		Assert.Equal(before, map.GameItems);
		field(2, 1, 0, 2, 0, 3, 0);
		// After 0.6 s the three cells are cleared and not yet refilled, so this click must not
		// turn anything.
		run("wait 0.6", "click 3_4");
		Assert.Equal(3, cleared());
		before = (GameObject[,])map.GameItems.Clone();
		run("wait 10", "click 3_4");
		Assert.Equal(before, map.GameItems);
	}

	[Fact]
	public void hover_enlarges_an_item_and_moving_away_shrinks_it(){
		host.start("gamefield");
		Assert.Contains("enlarged: 2_2", run("hover 2_2", "wait 0.3"));
		Assert.DoesNotContain("enlarged: 2_2", run("hover 4_4", "wait 0.3"));
	}

	[Fact]
	public void groups_clear_slide_refill_and_score_with_chains_and_coins(){
		UserManager.coinsToBeAdded = 0;
		host.start("gamefield");
		field(5, 0, 0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6);
		at(0, 3).setCoin();
		GameObject above = map.GameItems[0, 7];
		// Seven items in column 0 clear, and the item from row 7 falls seven rows to the bottom.
		Assert.Contains("Score: 840\n", run("wait 0.6"));
		Assert.Same(above, map.GameItems[0, 0]);
		Assert.Equal(10, UserManager.coinsWonOnField);
		run("wait 0.5");
		Assert.Equal(0, cleared());
		Assert.Equal(0, UserManager.coinsToBeAdded);
		Assert.Equal(1, map.GameItems.Cast<GameObject>().Count(g => g.GetComponent<item>().coinActive));
		field(2, 1, 0, 2, 0, 3, 0);
		// The later triple adds 270, taking the score from 840 to 1110.
		Assert.Contains("Score: 1110\n", run("wait 0.6"));
		Assert.Contains("camera shaking", run("wait 0.55"));
	}

	[Fact]
	public void modifiers_chosen_appear_on_the_field(){
		PlayerPrefs.SetString("modifiers", "1,1,1,1,1");
		host.start("mainmenu");
		run("click Next", "click Bomb(Clone)", "click Time(Clone)", "click Row(Clone)", "click Color(Clone)", "click Borders(Clone)", "click Play");
		Assert.Contains(map.GameItems.Cast<GameObject>(), g => g.GetComponent<item>().modifier > 0);
	}

	[Fact]
	public void each_modifier_acts_when_its_group_clears(){
		// Pairs of modifier and cells cleared. Modifier 3 clears 7, one whole row, and modifier 2
		// clears only the three but raises the timer from 10 to 15.
		foreach(int[] modifierAndCleared in new[] { new[] { 1, 10 }, new[] { 2, 3 }, new[] { 3, 7 }, new[] { 4, 11 }, new[] { 5, 28 } }){
			host.start("gamefield");
			field(2, 1, 0, 2, 0, 3, 0);
			at(2, 0).setModifier(modifierAndCleared[0]);
			string screen = run("wait 0.6");
			Assert.Equal(modifierAndCleared[1], cleared());
			if(modifierAndCleared[0] == 2) Assert.Contains("Timer: 15\n", screen);
		}
	}
}

public class end : play {
	[Fact]
	public void time_up_counts_the_round_into_the_stats_and_saves_them(){
		string stats = playRound();
		foreach(string shown in new[] { "time is up", "field faded to alpha 0.00", "Stats/TotalScore: 1260\n", "Stats/Coins: 11\n", "ShareScore, ShareLevel, MainMenu" })
			Assert.Contains(shown, stats);
		// Worked numbers: level 1 holds 100 xp, so 100 plus the round's 6 passes it and leaves
		// level 2 with 6 xp.
		Assert.Equal(new[] { 2, 6, 11, 1260 }, new[] { "lvl", "curr_xp", "coins", "score" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Assert.Equal("0,0,0,0,0", PlayerPrefs.GetString("modifiers", ""));
	}

	[Fact]
	public void the_main_menu_button_shows_an_ad_and_the_new_progress(){
		playRound();
		string menu = run("click MainMenu");
		// One shard went on Next, so four show, and 6 of level 2's 150 xp is 4%.
		foreach(string shown in new[] { "ad: interstitial shown", "analytics: screen Main Menu", "shards shown: 4", "Level: 2\n", "LevelProcent: 4%", "Coins: 11\n", "HighScore: 1260\n" })
			Assert.Contains(shown, menu);
	}
}
