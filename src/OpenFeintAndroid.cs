/*
 * Holds leaderboard and achievement ids and records unlocked achievements in PlayerPrefs, under
 * the key ofachievement followed by the id.
 */
using UnityEngine;

public class OpenFeintAndroid : MonoBehaviour {
	
	public string gameTitle = "Parashoot";
	public string gameId = "YOUR_GAME_ID"; 
	public string key = "YOUR_GAME_KEY";
	public string secret = "YOUR_GAME_SECRET";
	
	/// <summary>
	/// The same leaderboard ids in string and long form, kept in the same order.
	/// </summary>
	public static string[] lb = {"730347", "730357", "730367"};
	public static long[] lbLong = {730347L, 730357L, 730367L};

	//ACHIEVEMENTS
	public static int _SURVIVOR = 955602;
	public static int _AIR_TRAFFIC = 955612;
	public static int _EAGLE_EYE = 995332;
	public static int _PARACHUTE_PHOBIA = 995342;
	public static int _NO_MERCY = 995352;
	public static int _PRIME_MULTIPLIER = 995362;
	public static int _SCORE_1000 = 995372;
	public static int _SCORE_5000 = 995382;
	public static int _SCORE_10000 = 995392;
	public static int _SCORE_25000 = 995402;
	public static int _SCORE_50000 = 995412;
	public static int _SCORE_100000 = 995422;
	public static int _SCORE_200000 = 995432;
	
	public static bool hasAchievement(int achId)
	{
		// Only the presence of the key counts, so any stored value reads as unlocked; nothing here
		// removes a key once it is set.
		return PlayerPrefs.HasKey("ofachievement"+achId);
	}
	public static void setAchievement(int achId)
	{
		PlayerPrefs.SetInt("ofachievement"+achId, 1);
	}
}
