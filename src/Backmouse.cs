/*
 * Forwards a mouse click on this object's collider to MenuManager.doBack.
 */
using UnityEngine;

public class Backmouse : MonoBehaviour {

	void OnMouseDown(){
		MenuManager.doBack ();
	}
}
