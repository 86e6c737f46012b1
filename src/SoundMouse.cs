/*
 * Clicking this object toggles sound through MenuManager.toggleSound.
 */
using UnityEngine;

public class SoundMouse : MonoBehaviour {

	void OnMouseDown(){
		
		MenuManager.toggleSound();

	}

}
