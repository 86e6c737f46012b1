using UnityEngine;

public class HardMouse : MonoBehaviour {
	
	void OnMouseDown(){
		
		MenuManager.beginGame (2);

	}
	
}
