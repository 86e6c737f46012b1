/*
 * Forwards a mouse click on this object's collider to MenuManager.doHighscores.
 */
using UnityEngine;

public class HighscoresMouse : MonoBehaviour {

	void OnMouseDown(){
		MenuManager.doHighscores ();
	}
}
