/*
 * Runs the main menu scene as a small state machine. Start looks up each menu GameObject by name,
 * caches its GUITexture or GUIText and hides most elements, leaving the four main buttons as the
 * scene has them. Update then reads the touches each frame and acts on the shared static state.
 * Handlers such as doPlay, doOptions, doHighscores, doTutorial and showGetFull choose which
 * elements are enabled, play soldier animations and set the next state, while doBack undoes
 * whichever screen is current. Because the cached references and the state are static, the static
 * handlers can be called from other scripts, but only after Start has filled them.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
// Do not modify these constants
    public const int MAIN_MENU = 0;	
    public const int PLAY_MENU = 1;	
 	public const int OPTIONS_MENU = 2;	
    public const int HIGHSCORES_MENU = 3;
	public const int SIMPLE_TUTORIAL = 4;
	public const int PRE_GAME_TUTORIAL = 5;	
	public const int LOADING = 6;	
    public const int GET_FULL = 7;	

    /// <summary>
    /// Current screen, one of the constants above. Update and doBack read it, and every handler
    /// that changes screens writes it.
    /// </summary>
    public static int state;
	/// <summary>
	/// Index of the tutorial page on display. doTutorial sets it to -1 so the first
	/// increaseTutorialStep call shows page 0, and any value past 1 ends the tutorial.
	/// </summary>
	private static int tutStep;

	/// <summary>
	/// Start fills these static references and later code uses them without null checks, so no
	/// handler may run before Start has finished.
	/// </summary>
	private static GameObject soldier;
    private static GameObject play;
    private static GameObject tutorial;
    private static GameObject options;
    private static GameObject highscores;
    private static GameObject survival;
    private static GameObject timeAttack;
    private static GameObject gameModeNotAvailable;
    private static GameObject openfeint;
    private static GameObject openfeintonoff;
    private static GameObject sound;
    private static GameObject soundonoff;
    private static GameObject back;
	private static GameObject best;
	private static GameObject bestScore;
	private static GameObject bestScoreBg;
	private static GameObject bestScoreUnits;
	private static GameObject bestDuration;
	private static GameObject bestDurationBg;
	private static GameObject bestDurationUnits;
	private static GameObject bestDouble;
	private static GameObject bestDoubleBg;
	private static GameObject bestDoubleUnits;
	private static GameObject tutorialScreen;
	private static GameObject loading;
    private static GameObject getFull;
	private static GameObject getFullBg;

	/// <summary>
	/// Components cached from the objects above, so hit tests and enable toggles made every frame
	/// need no repeated lookups.
	/// </summary>
	private static GUITexture playTxt;
	private static GUITexture tutorialTxt;
	private static GUITexture optionsTxt;
	private static GUITexture highscoresTxt;
	private static GUITexture survivalTxt;
	private static GUITexture timeAttackTxt;
	private static GUITexture openfeintTxt;
	private static GUITexture openfeintonoffTxt;
	private static GUITexture soundonoffTxt;
	private static GUITexture soundTxt;
	private static GUITexture backTxt;
	private static GUITexture bestTxt;
	private static GUIText bestScoreText;
	private static GUIText bestScoreBgText;
	private static GUIText bestScoreUnitsText;
	private static GUIText bestDurationText;
	private static GUIText bestDurationBgText;
	private static GUIText bestDurationUnitsText;
	private static GUIText bestDoubleText;
	private static GUIText bestDoubleBgText;
	private static GUIText bestDoubleUnitsText;
	private static GUITexture tutorialScreenTxt;
	private static GameModeNotAvailable gameModeNotAvailableScript;

	/// <summary>
	/// Indicator textures loaded from Resources and swapped onto the on/off toggles to show
	/// Config.openfeint and Config.sound.
	/// </summary>
	private static Texture on;
	private static Texture off;

    private const int MAX_TUT_STEPS = 2;
    /// <summary>
    /// Seconds spent in LOADING before the scene is requested, and seconds each tutorial page stays
    /// up before it advances on its own.
    /// </summary>
    private const float LOAD_DELAY = 0.5f;
	private const float TUT_STEP_TIME = 6.0f;

    /// <summary>
    /// These add up Time.deltaTime while in LOADING or a tutorial state, and are reset to zero on
    /// entry and on each tutorial step.
    /// </summary>
    private static float loadingTrigger;
	private static float tutStepTrigger;

	/// <summary>
	/// Time of the last back press that was handled, used to debounce the key.
	/// </summary>
	private float backLastPressed;    

	/// <summary>
	/// Each GameObject.Find result is used straight away, so every named object must exist in the
	/// scene or Start throws. Apart from the four main buttons, the soldier and the tutorial
	/// screen, each element that gets a component cached here is hidden.
	/// </summary>
	private void Start()
	{
		soldier = GameObject.Find("SoldierMenu");

		play = GameObject.Find("Play");
		playTxt = play.GetComponent<GUITexture>();			
	
		tutorial = GameObject.Find("Tutorial");
		tutorialTxt = tutorial.GetComponent<GUITexture>();
	
		tutorialScreen = GameObject.Find("TutorialScreen");
		tutorialScreenTxt = tutorialScreen.GetComponent<GUITexture>();

		options = GameObject.Find("Options");
		optionsTxt = options.GetComponent<GUITexture>();
	
		highscores = GameObject.Find("Highscores");
		highscoresTxt = highscores.GetComponent<GUITexture>();
	
		survival = GameObject.Find("Survival");
		survivalTxt = survival.GetComponent<GUITexture>();
		survivalTxt.enabled = false;
	
		timeAttack = GameObject.Find("TimeAttack");
		timeAttackTxt = timeAttack.GetComponent<GUITexture>();
		timeAttackTxt.enabled = false;

		gameModeNotAvailable = GameObject.Find("GameModeNotAvailable");
		gameModeNotAvailableScript = gameModeNotAvailable.GetComponent<GameModeNotAvailable>();
	
		openfeint = GameObject.Find("Openfeint");
		openfeintTxt = openfeint.GetComponent<GUITexture>();
		openfeintTxt.enabled = false;
	
		openfeintonoff = GameObject.Find("OpenfeintOnOff");
		openfeintonoffTxt = openfeintonoff.GetComponent<GUITexture>();
		openfeintonoffTxt.enabled = false;
	
		sound = GameObject.Find("Sound");
		soundTxt = sound.GetComponent<GUITexture>();
		soundTxt.enabled = false;
	
		soundonoff = GameObject.Find("SoundOnOff");
		soundonoffTxt = soundonoff.GetComponent<GUITexture>();
		soundonoffTxt.enabled = false;
		
		back = GameObject.Find("Back");
		backTxt = back.GetComponent<GUITexture>();
		backTxt.enabled = false;
		
		best = GameObject.Find("Best");
		bestTxt = best.GetComponent<GUITexture>();
		bestTxt.enabled = false;
		
		bestScore = GameObject.Find("BestScore");
		bestScoreText = bestScore.GetComponent<GUIText>();
		bestScoreText.enabled = false;
		bestScoreBg = GameObject.Find("BestScoreBg");
		bestScoreBgText = bestScoreBg.GetComponent<GUIText>();
		bestScoreBgText.enabled = false;
		bestScoreUnits = GameObject.Find("BestScoreUnits");
		bestScoreUnitsText = bestScoreUnits.GetComponent<GUIText>();
		bestScoreUnitsText.enabled = false;

		bestDuration = GameObject.Find("BestDuration");
		bestDurationText = bestDuration.GetComponent<GUIText>();
		bestDurationText.enabled = false;
		bestDurationBg = GameObject.Find("BestDurationBg");
		bestDurationBgText = bestDurationBg.GetComponent<GUIText>();
		bestDurationBgText.enabled = false;
		bestDurationUnits = GameObject.Find("BestDurationUnits");
		bestDurationUnitsText = bestDurationUnits.GetComponent<GUIText>();
		bestDurationUnitsText.enabled = false;

		bestDouble = GameObject.Find("BestDouble");
		bestDoubleText = bestDouble.GetComponent<GUIText>();
		bestDoubleText.enabled = false;
		bestDoubleBg = GameObject.Find("BestDoubleBg");
		bestDoubleBgText = bestDoubleBg.GetComponent<GUIText>();
		bestDoubleBgText.enabled = false;
		bestDoubleUnits = GameObject.Find("BestDoubleUnits");
		bestDoubleUnitsText = bestDoubleUnits.GetComponent<GUIText>();
		bestDoubleUnitsText.enabled = false;				

		loading = GameObject.Find("Loading");
		loading.guiText.enabled = false;

    	on = Resources.Load("on") as Texture;
    	off = Resources.Load("off") as Texture;

    	// These two are only looked up here. Their visibility stays as the scene sets it until
    	// showGetFull or doBack changes the getFull texture.
    	getFull = GameObject.Find("GetFull");
		getFullBg = GameObject.Find("GetFullBg");

		// Start always begins on the main menu, whatever value the static state held before.
		state = MenuManager.MAIN_MENU; // Main menu															
	}	
	
	/// <summary>
	/// Acts only on Android. Input.GetKey stays true while Escape is held, so the 0.66 s gap stops
	/// one press from firing several back steps; holding the key repeats every 0.66 s. On the main
	/// menu it quits, elsewhere doBack picks the screen to return to.
	/// </summary>
	private void processAndroidBackButton()
	{
		if(Application.platform == RuntimePlatform.Android) 
		{	
			if(Time.time - backLastPressed > 0.66f && Input.GetKey(KeyCode.Escape))
			{
					backLastPressed = Time.time;
					if(MenuManager.state == MenuManager.MAIN_MENU) {
						Application.Quit();
					} else {
						MenuManager.doBack();
					}
			}
		}
	}
	
	/// <summary>
	/// Back input is handled first, then only the branch for the current state runs. If a touch
	/// handler changes state, the rest of that branch still runs in this frame.
	/// </summary>
	private void Update()
	{			
		processAndroidBackButton();

		switch(state)	
		{
			case MAIN_MENU:
				processTouchMainMenu();
				// The menu animation restarts from its beginning at double speed whenever nothing
				// is playing, so a transition such as maintoplay finishes before the loop resumes.
				if (!soldier.animation.isPlaying)
				{
					AnimationState firstState = soldier.animation["mainmenu"];
					firstState.normalizedTime = 0.0f;
					firstState.speed = 2.0f;
					soldier.animation.Play("mainmenu", PlayMode.StopAll);
				}
				break;
			case PLAY_MENU:
				processTouchPlayMenu();
				if (!soldier.animation.isPlaying)
				{					
					AnimationState firstState = soldier.animation["playmenu"];
					firstState.normalizedTime = 0.0f;
					firstState.speed = 2.0f;
					soldier.animation.Play("playmenu", PlayMode.StopAll);
				}	
				break;
			case OPTIONS_MENU:
				processTouchOptionsMenu();	
				if (!soldier.animation.isPlaying)
				{					
					AnimationState firstState = soldier.animation["optionsmenu"];
					// An AnimationState converts to false when the clip is missing, so this skips
					// playback if there is no optionsmenu clip.
					if(firstState)
					{
						firstState.normalizedTime = 0.0f;
						firstState.speed = 2.0f;
						soldier.animation.Play("optionsmenu", PlayMode.StopAll);
					}
				}				
				break;
			case HIGHSCORES_MENU:
				processTouchHighscoresMenu();	
				break;
			case SIMPLE_TUTORIAL:
				// A tap advances early through processTouchTutorial. Because increaseTutorialStep
				// also zeroes the timer, each page gets a fresh 6 seconds after a tap. On the
				// frame the timer runs out, touches are not read.
				tutStepTrigger += Time.deltaTime;
				if(tutStepTrigger >= TUT_STEP_TIME)
				{						
					tutStepTrigger = 0.0f;
					increaseTutorialStep();
				}
				else
					processTouchTutorial();										
				break;
			case PRE_GAME_TUTORIAL:
				tutStepTrigger += Time.deltaTime;
				if(tutStepTrigger >= TUT_STEP_TIME)
				{						
					tutStepTrigger = 0.0f;
					increaseTutorialStep();
				}
				else
					processTouchTutorial();										
				break;
			case LOADING:											
				// loadGame set this timer to zero, so the game scene is requested 0.5 s later.
				// beginGame is called again on every later frame for as long as the state stays
				// LOADING.
				loadingTrigger += Time.deltaTime;
				if(loadingTrigger >= LOAD_DELAY)
				{				
					beginGame(Config.SURVIVAL);
				}
				break;
			case GET_FULL:	
				processTouchGetFullMenu();
				break;
		}		
	}
	
	/// <summary>
	/// Moves to the next page: step 0 shows p1full, step 1 shows p2full, and any later step leaves
	/// the tutorial. The simple tutorial exits through doBack and the pre-game one through
	/// loadGame. Starting from -1, two taps or timeouts show both pages and the third exits.
	/// </summary>
	public static void increaseTutorialStep()
	{
		tutStep++;					
		tutStepTrigger = 0.0f;
		switch(tutStep)
		{
			case 0:
				Texture tut1Txt = (Texture) Resources.Load("Tutorials/p1full");
				tutorialScreenTxt.texture = tut1Txt;
				tutorialScreenTxt.enabled = true;				
				Rect rect1;
				// pixelInset is relative to the GUITexture's position, so the negative half-size
				// offsets centre the image there. When height/width is below 0.725 the image fills
				// the screen height, otherwise 82.5% of it, and the width follows the texture's
				// aspect ratio. Example: a 1280x720 screen (0.5625) with a 1024x512 texture gives
				// Rect(-720, -360, 1440, 720); a 1024x768 screen (0.75) gives a height of 633.6
				// and a width of 1267.2.
				if(((float) Screen.height) / ((float) Screen.width) < 0.725)
				{	
					rect1 = new Rect(-Screen.height * (((float) tut1Txt.width) / ((float) tut1Txt.height)) * 0.5f , - Screen.height * 0.5f, Screen.height * (((float) tut1Txt.width) / ((float) tut1Txt.height)), Screen.height);
				}
				else
				{
					rect1 = new Rect(-0.825f * Screen.height * (((float) tut1Txt.width) / ((float) tut1Txt.height)) * 0.5f , -0.825f * Screen.height * 0.5f, 0.825f * Screen.height * (((float) tut1Txt.width) / ((float) tut1Txt.height)), 0.825f * Screen.height);
				}
				tutorialScreenTxt.pixelInset = rect1;
				break;
			case 1:				
				Texture tut2Txt = (Texture) Resources.Load("Tutorials/p2full");
				tutorialScreenTxt.texture = tut2Txt;
				tutorialScreenTxt.enabled = true;
				Rect rect2;
				// Same sizing rule as page 1, using this texture's aspect ratio.
				if(((float) Screen.height) / ((float) Screen.width) < 0.725)
				{	
					rect2 = new Rect(-Screen.height * (((float) tut2Txt.width) / ((float) tut2Txt.height))* 0.5f  , - Screen.height * 0.5f, Screen.height * (((float) tut2Txt.width) / ((float) tut2Txt.height)), Screen.height);
				}
				else {
					rect2 = new Rect(-0.825f * Screen.height * (((float) tut2Txt.width) / ((float) tut2Txt.height))* 0.5f , -0.825f * Screen.height * 0.5f, 0.825f * Screen.height * (((float) tut2Txt.width) / ((float) tut2Txt.height)), 0.825f * Screen.height);
				}
				tutorialScreenTxt.pixelInset = rect2;
				break;
			default:			
				// Any other state has no exit here, so the step count simply goes on rising.
				if(MenuManager.state == MenuManager.SIMPLE_TUTORIAL)
				{
					doBack();
				} else if(MenuManager.state == MenuManager.PRE_GAME_TUTORIAL) {
					loadGame();
				}						
				break;
		}
	}
	
	private void processTouchTutorial()
	{	
		// Each touch that begins in a frame advances one step, so two taps at once skip a page.
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.GetTouch(i).phase.Equals(TouchPhase.Began))
			{							
				increaseTutorialStep();				
			}	
		}
	}
	
	/// <summary>
	/// Only touches in their Began phase count. The else-if chain lets one touch trigger at most
	/// one button, checked in the order play, tutorial, options, highscores.
	/// </summary>
	private void processTouchMainMenu()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{			
			Touch touch = Input.GetTouch(i);
			if(touch.phase.Equals(TouchPhase.Began))
			{		
				if(playTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{
					doPlay();
				}
				else if(tutorialTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{	
					doTutorial(MenuManager.SIMPLE_TUTORIAL);
				}
				else if(optionsTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{								
					doOptions();
				}
				else if(highscoresTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{					
					doHighscores();
				}
			}		
		}
	}
	
	/// <summary>
	/// Survival loads the game scene at once; time attack goes through beginGame, which only
	/// flashes the not-available notice for that mode.
	/// </summary>
	private void processTouchPlayMenu()
	{	
		for(int i = 0; i < Input.touchCount; i++)
		{			
			Touch touch = Input.GetTouch(i);
			if(touch.phase.Equals(TouchPhase.Began))
			{		
				if(survivalTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{
					beginGame(Config.SURVIVAL);
				}
				else if(timeAttackTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{												
					beginGame(Config.TIME_ATTACK);
				}
				else if(backTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{							
					doBack();
				}
			}		
		}
	}
	
	private void processTouchOptionsMenu()
	{		
		for(int i = 0; i < Input.touchCount; i++)
		{			
			Touch touch = Input.GetTouch(i);
			if(touch.phase.Equals(TouchPhase.Began))
			{		
				// The label and its on/off indicator both work as the toggle.
				if(openfeintTxt.HitTest(Input.GetTouch(i).position, Camera.main) || openfeintonoffTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{							
					toggleOF();
				}
				else if(soundTxt.HitTest(Input.GetTouch(i).position, Camera.main) || soundonoffTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{								
					toggleSound();
				}
				else if(backTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{						
					doBack();
				}
			}		
		}
	}

	private void processTouchHighscoresMenu()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{			
			Touch touch = Input.GetTouch(i);
			if(touch.phase.Equals(TouchPhase.Began))
			{		
				if(backTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{						
					doBack();
				}
			}		
		}
	}

	/// <summary>
	/// The two checks are separate ifs, so one touch is tested against back first and then against
	/// the get-full button.
	/// </summary>
	private void processTouchGetFullMenu()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{			
			Touch touch = Input.GetTouch(i);
			if(touch.phase.Equals(TouchPhase.Began))
			{		
				if(backTxt.HitTest(Input.GetTouch(i).position, Camera.main))
				{						
					doBack();
				}
				if(getFull.guiTexture.HitTest(Input.GetTouch(i).position, Camera.main))
				{						
					doGetFull();
				}
			}		
		}
	}
	
	public static void doGetFull()
	{
		Debug.Log("GET FULL");
	}
				
    /// <summary>
    /// Flips Config.openfeint and stores it as 1 or 0 under the "of" key. It then updates the
    /// indicator texture, replays the openfeintonoff soldier animation at double speed, and plays
    /// the toggle sound only when sound is on.
    /// </summary>
    public static void toggleOF()
    {
		Config.openfeint = !Config.openfeint;					
		if(Config.openfeint)
		{
			PlayerPrefs.SetInt("of", 1);
		}
		else {
			PlayerPrefs.SetInt("of", 0);
		}	
		if(Config.openfeint)
		{			
			openfeintonoffTxt.texture = on;
		}
		else {
			openfeintonoffTxt.texture = off;
		}
		
		AnimationState firstState = soldier.animation["openfeintonoff"];
		firstState.normalizedTime = 0.0f;
		firstState.speed = 2.0f;
		soldier.animation.Play("openfeintonoff", PlayMode.StopAll);

		
		if(Config.sound) {	
			MenuSound menuSound = MenuSound.getInstance();
			menuSound.playToggle();
		}
    }
    
    /// <summary>
    /// Stores the new value under "sound" as 1 or 0, then starts or stops the menu sound before the
    /// toggle sound is checked. As a result the toggle click plays only when sound is being turned
    /// on.
    /// </summary>
    public static void toggleSound()
    {								
		Config.sound = !Config.sound;	
		if(Config.sound)
		{
			PlayerPrefs.SetInt("sound", 1);
		}
		else {
			PlayerPrefs.SetInt("sound", 0);
		}   
		
		if(Config.sound) {
			MenuSound ms = MenuSound.getInstance();
			ms.start();
		} else {
			MenuSound ms = MenuSound.getInstance();
			ms.stop();						
		}
		
		if(Config.sound)
		{			
			soundonoffTxt.texture = on;
		}
		else {
			soundonoffTxt.texture = off;
		}		
		AnimationState firstState = soldier.animation["soundonoff"];
		firstState.normalizedTime = 0.0f;
		firstState.speed = 2.0f;
		soldier.animation.Play("soundonoff", PlayMode.StopAll);
		
		if(Config.sound) {	
			MenuSound menuSound = MenuSound.getInstance();
			menuSound.playToggle();
		}
		
    }
    
    /// <summary>
    /// Reads state to decide what to hide, so it must run before state becomes LOADING: from the
    /// pre-game tutorial it hides the tutorial page, from the main menu the four buttons. It then
    /// plays maintoplay, shows the loading text and zeroes loadingTrigger so Update starts the 0.5
    /// s wait.
    /// </summary>
    public static void loadGame()
    {
    		if(state == MenuManager.PRE_GAME_TUTORIAL)
    		{
	    		tutorialScreenTxt.enabled = false;
    		}
    		else if(state == MenuManager.MAIN_MENU)
    		{
		    	playTxt.enabled = false;
		    	tutorialTxt.enabled = false;
		    	optionsTxt.enabled = false;
				highscoresTxt.enabled = false;
			}
			
			AnimationState firstState = soldier.animation["maintoplay"];
			firstState.normalizedTime = 0.0f;
			firstState.speed = 2.0f;
			soldier.animation.Play("maintoplay", PlayMode.StopAll);    			    			
			
			loading.guiText.enabled = true;
			loadingTrigger = 0.0f;			
			
			state = MenuManager.LOADING;
    }
    
    /// <summary>
    /// Stores the mode in Config.mode first, so it is set even when no scene loads. Survival loads
    /// Scene1_filetes only if Application.CanStreamedLevelBeLoaded reports it ready, and does
    /// nothing otherwise. Any other mode flashes the not-available notice.
    /// </summary>
    public static void beginGame(int m)
    {    	
    	Config.mode = m;
    	if(m == Config.SURVIVAL)
    		{
			if(Application.CanStreamedLevelBeLoaded("Scene1_filetes")) {
				Application.LoadLevel("Scene1_filetes");
			}
    	} else {
    		gameModeNotAvailableScript.flash();
    	}
    }       
        
    /// <summary>
    /// Returns from the current screen to the main menu by hiding that screen's elements and
    /// enabling the four main buttons again. MAIN_MENU does nothing, and LOADING and
    /// PRE_GAME_TUTORIAL have no case, so back is ignored there.
    /// </summary>
    public static void doBack()
    {    	    		    		    	
	 switch(state)	
	 {
		case MenuManager.MAIN_MENU:
			break;
		case MenuManager.PLAY_MENU:
			survivalTxt.enabled = false;
			timeAttackTxt.enabled = false;
			backTxt.enabled = false;
			
			playTxt.enabled = true;
			tutorialTxt.enabled = true;
			optionsTxt.enabled = true;
			highscoresTxt.enabled = true;
			
			AnimationState firstState = soldier.animation["maintoplay"];
			firstState.normalizedTime = 1.0f;
			firstState.speed = -1.0f;
			soldier.animation.Play("playtomain", PlayMode.StopAll);

			state = MenuManager.MAIN_MENU;
			
			// A notice still flashing from a time-attack tap is faded out fast, so it does not
			// stay up on the main menu.
			if(gameModeNotAvailableScript.isFlashing())
			{
				gameModeNotAvailableScript.fadeOutFast();
			}
			
			if(Config.sound) {	
				MenuSound menuSound = MenuSound.getInstance();
				menuSound.playSelect();
			}
			break;
		case MenuManager.OPTIONS_MENU:
			openfeintTxt.enabled = false;
			openfeintonoffTxt.enabled = false;
			soundTxt.enabled = false;
			soundonoffTxt.enabled = false;
			backTxt.enabled = false;
			
			playTxt.enabled = true;
			tutorialTxt.enabled = true;
			optionsTxt.enabled = true;
			highscoresTxt.enabled = true;
						
			// Starting at normalized time 1 with speed -1 plays maintooptions backwards, returning
			// toward the main-menu pose.
			AnimationState firstState2 = soldier.animation["maintooptions"];
			firstState2.normalizedTime = 1.0f;
			firstState2.speed = -1.0f;
			soldier.animation.Play("maintooptions", PlayMode.StopAll);			

			state = MenuManager.MAIN_MENU;			
			if(Config.sound) {	
				MenuSound menuSound = MenuSound.getInstance();
				menuSound.playSelect();
			}
			break;
		case MenuManager.HIGHSCORES_MENU:					
			state = MenuManager.MAIN_MENU;
										
			bestTxt.enabled = false;										
			bestScoreText.enabled = false;
			bestScoreBgText.enabled = false;
			bestScoreUnitsText.enabled = false;
			bestDurationText.enabled = false;
			bestDurationBgText.enabled = false;
			bestDurationUnitsText.enabled = false;
			bestDoubleText.enabled = false;
			bestDoubleBgText.enabled = false;
			bestDoubleUnitsText.enabled = false;				
			backTxt.enabled = false;
			
			playTxt.enabled = true;
			tutorialTxt.enabled = true;
			optionsTxt.enabled = true;
			highscoresTxt.enabled = true;
			
			if(Config.sound) {	
				MenuSound menuSound = MenuSound.getInstance();
				menuSound.playSelect();
			}									
			break;
		case MenuManager.SIMPLE_TUTORIAL:
			state = MenuManager.MAIN_MENU;
			
			tutorialScreenTxt.enabled = false;
			backTxt.enabled = false;
			
			playTxt.enabled = true;
			tutorialTxt.enabled = true;
			optionsTxt.enabled = true;
			highscoresTxt.enabled = true;

			break;
		case MenuManager.GET_FULL:
			state = MenuManager.MAIN_MENU;
			
			backTxt.enabled = false;
			getFull.guiTexture.enabled = false;

			playTxt.enabled = true;
			tutorialTxt.enabled = true;
			optionsTxt.enabled = true;
			highscoresTxt.enabled = true;

			if(Config.sound) {	
				MenuSound menuSound = MenuSound.getInstance();
				menuSound.playSelect();
			}
			break;
		}
    }
	
	/// <summary>
	/// Swaps the main buttons for the get-full screen and the back button. doBack's GET_FULL case
	/// undoes exactly these changes.
	/// </summary>
	public static void showGetFull()
	{		
		playTxt.enabled = false;
		tutorialTxt.enabled = false;
		optionsTxt.enabled = false;
		highscoresTxt.enabled = false;		
		backTxt.enabled = true;
		getFull.guiTexture.enabled = true;

		state = MenuManager.GET_FULL;
	}
    
    /// <summary>
    /// In the free version, remaining plays are MAX_FREE_PLAYS minus the larger of the two stored
    /// play counts. For example, a limit of 5 with counts 3 and 5 leaves 0, so the get-full screen
    /// shows and no game starts. The first play stores hasShownTutorial and shows the pre-game
    /// tutorial, which ends in loadGame; later plays load directly.
    /// </summary>
    public static void doPlay()
    {    	
		if(Config.FREE_VERSION && Config.MAX_FREE_PLAYS - Mathf.Max(Score.readPlayCountPlayerPrefs(), Score.readPlayCountFile()) < 1)
		{
			showGetFull();
			return;
		}    	
    	if(PlayerPrefs.HasKey("hasShownTutorial"))
    	{
    		loadGame();	
    	} else {
			PlayerPrefs.SetInt("hasShownTutorial", 1);
			doTutorial(MenuManager.PRE_GAME_TUTORIAL);
    	}
    	
		if(Config.sound) {	
			MenuSound menuSound = MenuSound.getInstance();
			menuSound.playToggle();
		}					
    }
    
    public static void doOptions()
    {
	    AnimationState firstState = soldier.animation["maintooptions"];
		firstState.normalizedTime = 0.0f;
		firstState.speed = 1.0f;
		soldier.animation.Play("maintooptions", PlayMode.StopAll);
		// Sets the Animation's wrap mode to Once, replacing the Loop that MenuSoldier's Start set.
		soldier.animation.wrapMode = WrapMode.Once;
			    	
		playTxt.enabled = false;
		tutorialTxt.enabled = false;
		optionsTxt.enabled = false;
		highscoresTxt.enabled = false;
		openfeintTxt.enabled = true;
		openfeintonoffTxt.enabled = true;
		soundTxt.enabled = true;
		soundonoffTxt.enabled = true;
		backTxt.enabled = true;
    	
		// The indicators are set from the current flags each time this screen opens.
		if(Config.openfeint)
		{
			openfeintonoffTxt.texture = on;
		}
		else {
			openfeintonoffTxt.texture = off;
		}
		
		if(Config.sound)
		{
			soundonoffTxt.texture = on;
		}
		else {
			soundonoffTxt.texture = off;
		}		
		
		state = MenuManager.OPTIONS_MENU;
		
		if(Config.sound) {	
			MenuSound menuSound = MenuSound.getInstance();
			menuSound.playSelect();
		}
    }
        
    public static void doHighscores()
    {
				
    	// The local table is shown only when Config.openfeint is off or the platform is neither
    	// iPhone nor Android; in the other case the state stays as it is.
    	if(Config.openfeint && (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android))
    	{
    	} 
    	else 
    	{	
			showLocalHighscores();
			state = MenuManager.HIGHSCORES_MENU;
			if(Config.sound) {	
				MenuSound menuSound = MenuSound.getInstance();
				menuSound.playSelect();
			}
    	}    	    	
    }
    
    /// <summary>
    /// Swaps the main buttons for the best-score labels and the back button, then fills in the
    /// labels. doBack's HIGHSCORES_MENU case hides the same set.
    /// </summary>
    private static void showLocalHighscores()
    {
			playTxt.enabled = false;
			tutorialTxt.enabled = false;
			optionsTxt.enabled = false;
			highscoresTxt.enabled = false;
			
			bestTxt.enabled = true;			
			bestScoreText.enabled = true;
			bestScoreBgText.enabled = true;
			bestScoreUnitsText.enabled = true;
			bestDurationText.enabled = true;
			bestDurationBgText.enabled = true;
			bestDurationUnitsText.enabled = true;
			bestDoubleText.enabled = true;
			bestDoubleBgText.enabled = true;
			bestDoubleUnitsText.enabled = true;				
			backTxt.enabled = true;	
			
			fillLocalBest();
    }
    
    /// <summary>
    /// s is SIMPLE_TUTORIAL or PRE_GAME_TUTORIAL, which decides how the last step exits. With the
    /// -1 start, the first increaseTutorialStep call shows page 0.
    /// </summary>
    public static void doTutorial(int s)
    {				
		playTxt.enabled = false;
		tutorialTxt.enabled = false;
		optionsTxt.enabled = false;
		highscoresTxt.enabled = false;
		
		state = s;
		tutStepTrigger = 0.0f;
		tutStep = -1;
		increaseTutorialStep();	
    }    
		
	/// <summary>
	/// Each value is written to both the main and the Bg GUIText so the pair always match. The
	/// duration is formatted by ResultPresenter.convertTimeToString.
	/// </summary>
	public static void fillLocalBest()
	{
		bestScoreText.text = "" + Score.getHighscorePoints();
		bestScoreBgText.text = "" + Score.getHighscorePoints();
		
		string timeString = ResultPresenter.convertTimeToString(Score.getHighscoreDuration());
		bestDurationText.text = timeString;															
		bestDurationBgText.text = timeString;															
		
		bestDoubleText.text = "" + Score.getHighscoreDouble();
		bestDoubleBgText.text = "" + Score.getHighscoreDouble();	
	}
}
