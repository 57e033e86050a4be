/*
 * Covers signing in through Facebook against file-backed stores. The constructor runs after play's
 * constructor has deleted the files. It seeds three Facebook players with scores, and a
 * game-server line for player 1000 at level 3 with 100 xp, 70 coins and modifiers 2,0,1,0,0. The
 * tests check the loader steps, friends ranked by score, progress taken from the server, a round
 * writing both stores, failed requests ending the loading, and the invite and share posts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class facebook : play {
	public facebook(){
		File.WriteAllText("facebook.txt", "1000\tAnna\tBerg\t100\n1001\tBen\tCole\t2500\n1002\tCara\tDunn\t500\n");
		File.WriteAllText("gameserver.txt", "1000*3*100*70*2,0,1,0,0\n");
	}

	[Fact]
	public void signing_in_lists_the_friends_and_loads_the_progress(){
		host.start("mainmenu");
		Assert.Contains("LoaderText: Connecting to facebook", run("click Facebook"));
		Assert.Contains("LoaderText: Getting user progress", run("wait 0.04"));
		string menu = run("wait 0.1");
		foreach(string shown in new[] { "Name: Ben Cole / Score: 2500\nFriendScore(Clone)/Rank: 1\nFriendScore(Clone)/Picture shows picture of Ben Cole", "Name: Cara Dunn / Score: 500\nFriendScore(Clone)/Rank: 2", "Name: Anna Berg / Score: 100\nFriendScore(Clone)/Rank: 3", "Player/HighScore: 100\n", "Player/ProfilePicture shows picture of Anna Berg", "Level: 3\n", "Coins: 70\n", "buttons: Next, Shop, Invite" })
			Assert.Contains(shown, menu);
		Assert.Equal("2,0,1,0,0", ReadWriteModifiers.getModifiersAsString());
		host.start("mainmenu");
		Assert.Contains("Rank: 3", run("wait 0.2"));
	}

	[Fact]
	public void a_round_saves_the_score_to_facebook_and_the_progress_to_the_game_server(){
		PlayerPrefs.SetInt("facebook", 1);
		File.WriteAllText("gameserver.txt", "1000*3*100*70*0,0,0,0,0\n");
		playRound();
		// Anna's stored score of 100 gives way to the round's 1260.
		Assert.StartsWith("1000\tAnna\tBerg\t1260\n", File.ReadAllText("facebook.txt"));
		// Worked numbers: xp 100 becomes 106 and coins 70 become 81, the 11 coins the round
		// counts. At level 3 the menu then shows 106 of 200 xp as 53%.
		Assert.Equal("1000*3*106*81*0,0,0,0,0\n", File.ReadAllText("gameserver.txt"));
		string menu = run("click MainMenu", "wait 0.2");
		foreach(string shown in new[] { "Name: Anna Berg / Score: 1260\nFriendScore(Clone)/Rank: 2", "Player/HighScore: 1260\n", "Level: 3\n", "LevelProcent: 53%", "Coins: 81\n" })
			Assert.Contains(shown, menu);
		run("click Next");
		gameserver.down = true;
		run("wait 16");
		// With the server unreachable, the next round must still end with lvl, curr_xp and coins
		// kept in PlayerPrefs as UserManager holds them.
		Assert.Equal(new[] { UserManager.lvl, UserManager.curr_xp, UserManager.coins }, new[] { "lvl", "curr_xp", "coins" }.Select(k => PlayerPrefs.GetInt(k, -1)));
	}

	[Fact]
	public void a_failed_step_of_signing_in_ends_the_loading_and_leaves_the_facebook_button(){
		host.start("mainmenu");
		FB.failing = "/me/";
		string profile = run("click Facebook", "wait 0.2");
		Assert.DoesNotContain("LoaderText", profile);
		Assert.Contains("buttons: Next, Shop, Facebook", profile);
		gameserver.down = true;
		FB.failing = null;
		Assert.DoesNotContain("LoaderText", run("click Facebook", "wait 0.2"));
		gameserver.down = false;
		// Only the scores request fails here, yet the level still comes from the game server.
		FB.failing = "/app/scores";
		string stats = run("click Facebook", "wait 0.2");
		Assert.DoesNotContain("LoaderText", stats);
		Assert.Contains("Level: 3\n", stats);
	}

	[Fact]
	public void invite_and_the_share_buttons_post_through_facebook(){
		host.start("mainmenu");
		Assert.Contains("Facebook app request", run("click Invite"));
		playRound();
		Assert.Contains("Facebook feed: I just got a new highscore: 1260!", run("click ShareScore"));
		Assert.Contains("Facebook feed: I just reached level 2!", run("click ShareLevel"));
	}
}
