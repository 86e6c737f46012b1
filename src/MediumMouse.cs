/*
 * Clicking this object starts a game in Config.TIME_ATTACK mode via MenuManager.
 */
using UnityEngine;

public class MediumMouse : MonoBehaviour {
	
	void OnMouseDown(){
		
		MenuManager.beginGame (Config.TIME_ATTACK);

	}
	
}
