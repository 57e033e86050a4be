/*
 * A static store of the player's progress, shared across scenes and managers. save_my_stats_online
 * is a coroutine. When online, it posts the id, level, xp, modifiers and coins. On a request
 * error, or when called offline, it writes those values to PlayerPrefs instead. highScore and
 * max_xp are not saved here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;   

public static class UserManager{

	public static int highScore;
	public static int shards;
	public static float lastShardTime;
	public static int lvl, curr_xp,max_xp, coins;
	public static System.DateTime shardTime;

	public static IEnumerator save_my_stats_online(bool online, string id){
		if(online){
			WWWForm form = new WWWForm();
			form.AddField("user_id",id);
			form.AddField("user_lvl",lvl);
			form.AddField("user_xp",curr_xp);
			form.AddField("modifiers",ReadWriteModifiers.getModifiersAsString());
			form.AddField("coins",coins);
			WWW w = new WWW("http://www.puzzlegame.example/api/save.php", form);
			yield return w;
			
			if(!string.IsNullOrEmpty(w.error)){
				Debug.Log("error: " + w.error + ", the stats are kept on this device");
				// Clearing the flag routes execution into the PlayerPrefs block below.
				online = false;
			}
		}
		if(!online){
			PlayerPrefs.SetInt("lvl",lvl);
			PlayerPrefs.SetInt("curr_xp",curr_xp);
			PlayerPrefs.SetInt("coins",coins);
			PlayerPrefs.SetString("modifiers",ReadWriteModifiers.getModifiersAsString());
		}
	}

	public static int coinsWonOnField=0;
	public static int coinsToBeAdded=0;

	public static int xpBasedOnScore = 200;
	public static int coinsBasedOnScore = 1000;
}
