/*
 * Holds game-wide settings as statics and constants that other scripts read directly; mode holds
 * one of SURVIVAL, TIME_ATTACK or HARD. loadConfig refreshes sound and openfeint from PlayerPrefs
 * and runs from Start.
 */
using UnityEngine;

public class Config : MonoBehaviour {
    public static bool OPTIMIZE_GRAPHICS = false;
    public const bool NO_CONTROLS_DESKTOP = true;
    public const bool NO_CONTROLS_DEVICE = false;
    public const bool NO_CONTROLS_DEVICE_NOT_SO_EASY = false;

    public static bool FREE_VERSION = false;
    public static int MAX_FREE_PLAYS = 9;
    public static bool sound = true;
    public static bool openfeint = true;

    public const int SURVIVAL = 0;
    public const int TIME_ATTACK = 1;
    public const int HARD = 2;
    public static int mode = SURVIVAL;
    

    public static void loadConfig()
    {
        // A missing key leaves sound on, while a missing "of" key leaves openfeint off; any other
        // stored value turns sound off and openfeint on.
        if (!PlayerPrefs.HasKey("sound") || (PlayerPrefs.GetInt("sound") == 1))
        {
            sound = true;
        }
        else
        {
            sound = false;
        }
        if (!PlayerPrefs.HasKey("of") || (PlayerPrefs.GetInt("of") == 0))
        {
            openfeint = false;
        }
        else
        {
            openfeint = true;
        }
    }

	// Use this for initialization
	void Start () {
        loadConfig();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
