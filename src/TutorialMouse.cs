using UnityEngine;

public class TutorialMouse : MonoBehaviour {

	void OnMouseDown(){
		
		MenuManager.doTutorial (4);

	}

}
