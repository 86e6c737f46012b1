/*
 * Clicking this object's collider restarts the game scene through ResultOptions.
 */
using UnityEngine;

public class ResultRetryMouse : MonoBehaviour {
	void OnMouseDown() {
		ResultOptions.doRetry();
	}
}
