/*
 * Runs the in-game pause menu. Pausing freezes game time, fades a dark backdrop in over 0.33 real
 * seconds, then reveals the Resume and Main Menu buttons. Resuming hides the buttons and fades the
 * backdrop out. Start finds the named scene objects once. Each frame, Update advances any fade,
 * loads the menu scene once its async load is done, and handles the Android back key and touches.
 * The public flags fadingIn, showing and fadingOut hold the state, and the mouse handlers read
 * them to decide whether a click applies.
 */
using UnityEngine;

public class PausePresenter : MonoBehaviour {
	
	private GameObject pauseBg;
	private GameObject pauseButton;
	private GameObject pauseResume;
	private GameObject pauseMainMenu;
	private GameObject pauseExit;
	private GameObject soundToggle;


	public bool fadingOut = false;
	public bool fadingIn = false;
	public bool showing = false;

	private float fadingCounter = 0;
	/// <summary>
	/// Real time accumulated past the end of a fade; a fade-out completes only once this exceeds
	/// one second.
	/// </summary>
	private float extraDelay= 0;
	private float lastTime;
	private float dTime;

	private float FADE_IN_DUR = 0.33f;
	
	Color c;

	private float backLastPressed;

	private AsyncOperation asyncMenu = null;
	
	// Use this for initialization
	void Start () {
		pauseBg = GameObject.Find("PauseBg");
		pauseButton = GameObject.Find("PauseButton");
		pauseResume = GameObject.Find ("PauseResume");
		pauseMainMenu = GameObject.Find ("PauseMainMenu");
		pauseExit = GameObject.Find ("PauseExit");
		soundToggle = GameObject.Find ("SoundToggle");
		
		pauseBg.guiTexture.enabled = false;
		pauseResume.guiTexture.enabled = false;
		pauseMainMenu.guiTexture.enabled = false;
		pauseExit.guiTexture.enabled = false;
		
		fadingIn = false;
		fadingCounter = 0;
	}

	// Update is called once per frame
	void Update () {
		if (fadingIn || fadingOut) {
			// Real time is used because timeScale is 0 while paused. The first frame after fadeIn
			// or fadeOut resets lastTime to 0 uses a nominal 25 ms.
			if (lastTime > 0) {
				dTime= Time.realtimeSinceStartup - lastTime;
				
			} else {
				dTime = 25f / 1000; //P/ simular o tempo tipico de um frame
			}
			lastTime = Time.realtimeSinceStartup;
			
			
			fadingCounter += dTime;
			
			extraDelay += Mathf.Max(0,fadingCounter - FADE_IN_DUR);
			
			fadingCounter = Mathf.Min(FADE_IN_DUR,fadingCounter);
			
			c = pauseBg.guiTexture.color;
			
			if (fadingIn) {
				// Alpha ramps to at most 0.33. For example, 0.165 s into a fade-in gives 0.33 ×
				// 0.5 = 0.165.
				c.a = 0.33f * fadingCounter / (FADE_IN_DUR);
			}
			else if (fadingOut){
				c.a = 0.33f * ( 1 - fadingCounter / (FADE_IN_DUR));
			}
			
			pauseBg.guiTexture.color = c;
				
			
			// The buttons appear, and showing becomes true, only once the fade-in completes.
			if (fadingIn && fadingCounter >= FADE_IN_DUR) {
				fadingIn = false;
				showing = true;
				
				showOptions();
				
			} else if ( fadingOut && fadingCounter >= FADE_IN_DUR && extraDelay > 1) {
				// Fade-out ends about 1.33 s after it starts: 0.33 s of fade plus more than 1 s of
				// extraDelay. Only then does game time restart and the sound toggle return.
				fadingIn = false;
				fadingOut = false;
				showing = false;
				
				Time.timeScale = 1;

				pauseBg.guiTexture.enabled = false;
				soundToggle.guiTexture.enabled = true;
			}
				
			
		}
		
		// Waits for the async load started by doMainMenu.
		if (asyncMenu != null && asyncMenu.isDone)
		{
			
			Application.LoadLevel("SceneMenu");
		}
		
		processAndroidBackButton ();
		processInputTouch ();
	}



	void processAndroidBackButton(){
		
		// GetKey is true on every frame the key is held, so presses are accepted at most once per
		// 0.66 s. The key pauses when idle, resumes when fully shown, and does nothing mid-fade.
		if (Application.platform == RuntimePlatform.Android && Time.realtimeSinceStartup - backLastPressed > 0.66f && Input.GetKey(KeyCode.Escape)) {
			backLastPressed = Time.realtimeSinceStartup;
			
			
			if (!showing && !fadingIn && !fadingOut) {
				if(!Score.isShowingScore()) {
					
					doPause();
				}
			} else if (showing && !fadingIn && !fadingOut) {
				doResume();
			}
		}
	}

	void processInputTouch(){
		#region Tratamento de touch
		//Checando algum toque na tela
		for (int i = 0; i < Input.touchCount; ++i) {

			//Esse toque acabou de acontecer?
			if (Input.GetTouch (i).phase.Equals (TouchPhase.Began)) {
				
				// The pause button counts only when not shown and not fading in. While shown, the
				// first match among Resume, Main Menu and an enabled Exit wins.
				if (!showing && !fadingIn) {
					
					
					if (pauseButton.guiTexture.HitTest (Input.GetTouch(i).position, Camera.main) && !Score.isShowingScore ()) {
						
						doPause();
						
					}
				} else if (showing) {
					if (pauseResume.guiTexture.HitTest (Input.GetTouch(i).position, Camera.main)) {
						doResume();
						
					} else if (pauseMainMenu.guiTexture.HitTest (Input.GetTouch(i).position, Camera.main)) {
						doMainMenu();
						
					} else if (pauseExit.guiTexture.enabled && pauseExit.guiTexture.HitTest (Input.GetTouch(i).position, Camera.main)) {
						doExit();
						
					}
				}
			} 
			#endregion
		}
	}

	public void showOptions() {
		pauseResume.guiTexture.enabled = true;
		pauseMainMenu.guiTexture.enabled = true;
	}
	
	public void doPause() {
		fadeIn();
		
		
		
		
		// Freezes scaled game time; the fade itself advances on real time in Update.
		Time.timeScale = 0;
		
		GameSound gsound = GameSound.getInstance ();

		gsound.pauseAmbient ();
		gsound.startPauseSound ();
	}
	
	public void doResume() {
		fadeOut();
		
		pauseResume.guiTexture.enabled = false;
		pauseMainMenu.guiTexture.enabled = false;
		pauseExit.guiTexture.enabled = false;

		GameSound gsound = GameSound.getInstance ();

		gsound.stopPauseSound ();
		gsound.resumeAmbient ();
		
	}
	
	public void doMainMenu() {
		Time.timeScale = 1;
		
		// The null check keeps repeated taps from starting a second scene load.
		if (asyncMenu == null) {
			
			asyncMenu = Application.LoadLevelAsync("SceneMenu");
			
			GameSound gsound = GameSound.getInstance ();
			
			gsound.stopPauseSound ();
		}
	}
	
	public void doExit() {
		
		Time.timeScale = 1;
		
		Application.Quit();
	}
	
	
	
	/// <summary>
	/// Resetting lastTime makes the next Update use the nominal frame time instead of the gap since
	/// the previous fade.
	/// </summary>
	public void fadeIn() {
		fadingIn = true;
		fadingOut = false;
		fadingCounter = 0;
		extraDelay = 0;
		lastTime = 0;
		pauseBg.guiTexture.enabled = true;
		soundToggle.guiTexture.enabled = false;
		
	}
	
	public void fadeOut() {
		fadingOut = true;
		showing = false;
		fadingCounter = 0;
		extraDelay = 0;
		
		lastTime = 0;
	}
}
