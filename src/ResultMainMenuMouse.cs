/*
 * Clicking this object's collider starts ResultOptions' main-menu load.
 */
using UnityEngine;

public class ResultMainMenuMouse : MonoBehaviour {
	
	void OnMouseDown() {
		ResultOptions.doMainMenu();
	}
}
