/*
 * Clicking this object starts a game in Config.HARD mode via MenuManager.
 */
using UnityEngine;

public class HardMouse : MonoBehaviour {
	
	void OnMouseDown(){
		
		MenuManager.beginGame (Config.HARD);

	}
	
}
