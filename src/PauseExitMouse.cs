using UnityEngine;

public class PauseExitMouse : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnMouseDown(){
	}
}
