/*
 * A click pauses via PauseBg's PausePresenter unless already paused, fading in, or scoring.
 */
using UnityEngine;

public class PauseButtonMouse : MonoBehaviour {


	void OnMouseDown(){
		GameObject o = GameObject.Find("PauseBg");
		PausePresenter ppres = o.GetComponent<PausePresenter>();

		if (!ppres.showing && !ppres.fadingIn && !Score.isShowingScore()) {
			ppres.doPause();
		}
	}
}
