/*
 * In the free version, shows the remaining plays in the Credits and CreditsBg texts. The figure is
 * MAX_FREE_PLAYS minus the higher of the two stored play counts, floored at zero; e.g. counts 4
 * and 6 give 9 - 6 = 3.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (Config.FREE_VERSION)
        {
            int playCount = Mathf.Max(Score.readPlayCountPlayerPrefs(), Score.readPlayCountFile());
            int credits = Mathf.Max(0, Config.MAX_FREE_PLAYS - playCount);
            string txt = "Credits: " + credits;
	        GameObject gtext = GameObject.Find("Credits");
	        gtext.guiText.enabled = true;
	        gtext.guiText.text = txt;
	        GameObject bgtext = GameObject.Find("CreditsBg");
	        bgtext.guiText.enabled = true;
	        bgtext.guiText.text = txt;
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
