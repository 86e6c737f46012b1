/*
 * Clicking this object opens the simple tutorial via MenuManager.
 */
using UnityEngine;

public class TutorialMouse : MonoBehaviour {

	void OnMouseDown(){
		
		MenuManager.doTutorial (MenuManager.SIMPLE_TUTORIAL);

	}

}
