/*
 * Static player data for the session; initialize resets the score, name and lives, but not the
 * modifier lists.
 */
using UnityEngine;
using System.Collections.Generic;

public static class player {
	public static int score = 0;

	public static string name;
	
	public static int lives;

	public static List<int> modifiersStatic;
	public static List<int> modifiersActive;

	public static void initialize() {
		score = 0;
		name = "Guest";
		lives = 5;
	}
}
