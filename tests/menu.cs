/*
 * Drives the main menu through its buttons: shards counting down from a stored time, buying
 * modifiers in the shop, choosing modifiers before play, the how-to-play panel, the sound and
 * music toggles, exit, and the iTween sample scene. Screens are read as text, and shardTimer picks
 * out the m:ss countdown so that two screens can be compared.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class menu : play {
	static string shardTimer(string screen){ return Regex.Match(screen, @"ShardTimer: \d:\d\d\n").Value; }

	[Fact]
	public void used_shards_count_down_and_none_left_opens_the_no_shards_panel(){
		// A stored time 20 minutes ahead must show two shards, and one 40 minutes ahead must show
		// none.
		PlayerPrefs.SetString("shards", DateTime.Now.AddMinutes(20).ToString());
		string before = host.start("mainmenu");
		Assert.Contains("shards shown: 2", before);
		Assert.NotEqual("", shardTimer(before));
		// The countdown follows the real clock, so simulated waiting alone would not change it.
		Thread.Sleep(1100);
		Assert.NotEqual(shardTimer(before), shardTimer(run("wait 0.5")));
		GameObject.FindWithTag("manager").GetComponent<GameManager>().HandleShards(true);
		Assert.Contains("shards shown: 1", run("wait 0.5"));
		PlayerPrefs.SetString("shards", DateTime.Now.AddMinutes(40).ToString());
		Assert.Contains("shards shown: 0", host.start("mainmenu"));
		Assert.Contains("buttons: CloseShards", run("click Next"));
		Assert.Contains("buttons: Next", run("click CloseShards"));
	}

	[Fact]
	public void the_shop_sells_modifiers_for_enough_coins_and_level(){
		// Worked numbers: from 25 coins, two bombs bring the count from 0 to 2 and leave 5 coins.
		// So each bomb costs 10 and a third is refused, while the time count stays 1 throughout.
		PlayerPrefs.SetInt("coins", 25);
		PlayerPrefs.SetString("modifiers", "0,1,0,0,0");
		host.start("mainmenu");
		Assert.Contains("ShopTime(Clone)/Count: 1\n", run("click Shop"));
		Assert.Contains("ShopBomb(Clone)/Count: 1\n", run("click BuyBomb"));
		Assert.Contains("ShopTime(Clone)/Count: 1\n", run("click BuyTime"));
		Assert.Contains("ShopBomb(Clone)/Count: 2\n", run("click BuyBomb", "click BuyBomb"));
		Assert.Contains("Coins: 5\n", run("click CloseShop"));
		Assert.Equal("2,1,0,0,0", ReadWriteModifiers.getModifiersAsString());
	}

	[Fact]
	public void chosen_modifiers_are_used_when_playing(){
		PlayerPrefs.SetString("modifiers", "2,1,0,0,0");
		host.start("mainmenu");
		Assert.Contains("buttons: Bomb(Clone), Time(Clone), Play, CloseModifiers", run("click Next"));
		Assert.Contains("buttons: Next", run("click CloseModifiers"));
		// Only the bomb is switched on, so playing uses one bomb and leaves 1,1,0,0,0.
		Assert.Contains("Bomb(Clone) (on), Time(Clone), Play", run("click Next", "click Bomb(Clone)"));
		Assert.Contains("== gamefield ==", run("click Play"));
		Assert.Equal("1,1,0,0,0", ReadWriteModifiers.getModifiersAsString());
	}

	[Fact]
	public void how_to_play_sound_music_and_exit(){
		host.start("mainmenu");
		Assert.Contains("FriendScore(Clone)/Rank: 1", run("click Facebook", "wait 0.2"));
		string rules = run("click HowToPlay");
		Assert.Contains("HowToPlay_Screen/Rules", rules);
		Assert.DoesNotContain("FriendScore", rules);
		Assert.Contains("FriendScore(Clone)/Rank: 1", run("click CloseHowToPlay"));
		// With sound off no click is heard; the second Sound click turns it back on.
		Assert.DoesNotContain("plays button click", run("click Sound", "click Shop"));
		Assert.Contains("plays button click", run("click CloseShop", "click Sound", "click Shop"));
		Assert.Contains("music volume 0", run("click CloseShop", "click Music"));
		Assert.Contains("music volume 1", run("click Music"));
		Assert.Contains("the application quits", run("click Exit"));
		Assert.True(engine.quit);
	}

	[Fact]
	public void the_sample_opens_the_itween_link(){
		Assert.Contains("gui: iTween works with C#", host.start("sample"));
		Assert.Contains("log: opens http://itween.pixelplacement.com", run("click http://itween.pixelplacement.com"));
	}
}
