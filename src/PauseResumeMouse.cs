/*
 * A click resumes play only while the pause menu is fully shown.
 */
using UnityEngine;

public class PauseResumeMouse : MonoBehaviour {
	
	void OnMouseDown(){
		GameObject o = GameObject.Find("PauseBg");
		PausePresenter ppres = o.GetComponent<PausePresenter>();
		
		if (ppres.showing) {
			ppres.doResume();
		}
	}
}
