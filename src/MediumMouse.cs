using UnityEngine;

public class MediumMouse : MonoBehaviour {
	
	void OnMouseDown(){
		
		MenuManager.beginGame (1);

	}
	
}
