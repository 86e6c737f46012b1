/*
 * Forwards a mouse click on this object's collider to MenuManager.doGetFull.
 */
using UnityEngine;

public class GetFullMouse : MonoBehaviour {

	void OnMouseDown(){
		MenuManager.doGetFull ();
	}
}
