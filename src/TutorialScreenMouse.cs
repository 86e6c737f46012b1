/*
 * Clicking this object advances the tutorial one step via MenuManager.
 */
using UnityEngine;

public class TutorialScreenMouse : MonoBehaviour {
	
	void OnMouseDown(){
		
		MenuManager.increaseTutorialStep ();

	}
}
