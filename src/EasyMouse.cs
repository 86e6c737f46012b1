/*
 * Clicking this object starts a game in Config.SURVIVAL mode via MenuManager.
 */
using UnityEngine;

public class EasyMouse : MonoBehaviour {
	
	void OnMouseDown(){
		
		MenuManager.beginGame (Config.SURVIVAL);

	}
	
}
