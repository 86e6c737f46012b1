/*
 * Plays the menu theme and short effect sounds from clips loaded out of Resources. Other scripts
 * reach the instance through getInstance, which looks for the component on the object named Main
 * Camera. Start loads the clips and adds a second AudioSource for effects, so an effect can play
 * without replacing the theme on the built-in audio source.
 */
using UnityEngine;

public class MenuSound : MonoBehaviour {
	
	private AudioClip themeSong;
	private AudioClip selectFx;
	private AudioClip toggleFx;

	private AudioSource themeSource;
	private AudioSource fxSource;

	public static MenuSound getInstance() {
		GameObject o = GameObject.Find("Main Camera");
		
		MenuSound msound = o.GetComponent<MenuSound>();

		return msound;
	}
	
	void Start () {

		// Settings must be loaded before Config.sound is read below.
		Config.loadConfig ();


		//Carregando trilha geral
		themeSong =  Resources.Load ("Sounds/Paratroopers Starting Game") as AudioClip;
		audio.clip = themeSong;

		//Setando som de índice
		fxSource = gameObject.AddComponent<AudioSource>();
		
		
		selectFx =  Resources.Load ("Sounds/menuSelected") as AudioClip;
		toggleFx = Resources.Load ("Sounds/shot4") as AudioClip;


		// The theme starts only when sound is enabled in the loaded settings.
		if (Config.sound) {
			startThemeSong();
		}

	}

	// Update is called once per frame
	void Update () {

	}


	public void stop() {
		stopThemeSong ();
	}
	
	public void start() {
		startThemeSong ();
	}
	
	public void startThemeSong() {
		audio.clip = themeSong;
		audio.Play();
	}
	
	public void stopThemeSong() {
		audio.clip = themeSong;
		audio.Stop ();
	}

	public void playToggle(){
		fxSource.clip = toggleFx;
		fxSource.volume = 0.4f;
		fxSource.Play ();
	}

	public void playSelect(){
		fxSource.clip = selectFx;
		fxSource.volume = 0.4f;
		fxSource.Play ();
	}
}
