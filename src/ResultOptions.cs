/*
 * Handles the result screen's retry and main-menu choices, both from touches and, through the
 * static methods, from the mouse scripts. Touches are read only after the score overlay has been
 * up for more than two seconds. The menu scene is preloaded asynchronously once, and openMenu
 * loads it when that finishes.
 */
using System;
using UnityEngine;

public class ResultOptions : MonoBehaviour {
	
	private GUITexture retryTxt;
	private GUITexture menuTxt;

	private static AsyncOperation asyncMenu;
	
	// Use this for initialization
	void Start () {
		retryTxt = GameObject.Find("ResultRetry").GetComponent<GUITexture>();
		menuTxt = GameObject.Find("ResultMenu").GetComponent<GUITexture>();
		// asyncMenu is static, so it is reset here to let a new result screen start a fresh menu
		// load.
		asyncMenu = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (Score.isShowingScore() && Time.time - Score.getScoreOverlayTime() > 2.0)
		{
			processTouchOptions();

			// doMainMenu starts the async load; only once it reports done does openMenu switch
			// scenes.
			if (asyncMenu != null && asyncMenu.isDone) {
				openMenu();
			}
		}
	}
	
	void processTouchOptions()
	{
		for (int i = 0; i < Input.touchCount; ++i) {
			Touch t = Input.GetTouch(i);
            if (t.phase.Equals(TouchPhase.Began)) {
				// Retry is tested first, so a touch over both textures counts as retry.
				if (retryTxt.HitTest(Input.GetTouch(i).position, Camera.main)) {
					doRetry();
				} else if (menuTxt.HitTest(Input.GetTouch(i).position, Camera.main)) {
					doMainMenu();
				}
			}
        }
	}

	public static void doRetry() {
		clearUIState();
		clearStaticGameVars();
		Application.LoadLevel("Scene1_filetes");
	}

	public static void doMainMenu() {
		// The null check makes repeated taps or clicks start the load and stop the theme only
		// once.
		if (asyncMenu == null) {
			asyncMenu = Application.LoadLevelAsync("SceneMenu");
			GameSound.getInstance().stopTheme();
		}
	}

	private void openMenu() {
		Application.LoadLevel("SceneMenu");
	}
	
	private static void clearUIState() {
	}
	
	private static void clearStaticGameVars() {
		Score.clearStatic();
	}

}
