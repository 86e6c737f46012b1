/*
 * Central audio player. Start loads every clip from Resources and adds nine AudioSource components
 * to this GameObject, one for each music or effect channel, and Update starts the looping ambient
 * track once, just over a second later. Instance methods drive those owned channels, while static
 * methods play shared clips on an AudioSource the caller passes in. Every play path is gated by
 * Config.sound, but the stop and pause paths are not, so music that is already running can always
 * be silenced. The static clip fields are filled only after some GameSound has run Start, so
 * static calls made before that get a null clip.
 */
using System;
using UnityEngine;

public class GameSound : MonoBehaviour
{
	private const int MAX_LANDING_CLIPS = 7;
	private AudioClip themeAmbientClip;
	private AudioClip themeAmbientStressClip;
	private AudioClip themeInGameClip;
	private AudioClip themePauseClip;
	private AudioClip themeClip;
	private AudioClip gameOverClip;
	/// <summary>
	/// Static so the static play methods can reach the clips without an instance; Start assigns
	/// them, and any other GameSound that runs Start overwrites them.
	/// </summary>
	private static AudioClip attackCannonClip;
	private static AudioClip bombClip;
	private static AudioClip bombDestroyedClip;
	private static AudioClip bomberLeftRightClip;
	private static AudioClip bomberRightLeftClip;
	private static AudioClip bomberDestroyedClip;
	private static AudioClip heliLeftRightClip;
	private static AudioClip heliRightLeftClip;
	private static AudioClip heliDestroyedClip;
	private static AudioClip doubleKillClip;
	private static AudioClip openClip;
	private static AudioClip paratrooperDestroyedClip;
	private static AudioClip paratrooperDestroyedClip2;
	private static AudioClip paratrooperSquashedClip;
	private static AudioClip parachuteDestroyedClip;
	private static AudioClip parachuteDestroyedClip2;
	private static AudioClip overheatClip;
	private static AudioClip cannonOpenClip;
	private static AudioClip cannonShotClip;
	private static AudioClip cannonShotClip2;
	private AudioClip multiplierUpClip;
	private AudioClip multiplierUpClip2;
	private AudioClip multiplierUpClip3;
	private AudioClip multiplierUpClip4;
	private AudioClip multiplierDownClip;
	/// <summary>
	/// Holds land1 to land7 in order, at indexes 0 to 6.
	/// </summary>
	private static AudioClip[] landClips;
	private AudioSource gameOverSource;
	private AudioSource themeAmbientSource;
	private AudioSource themeAmbientStressSource;
	private AudioSource themeInGameSource;
	private AudioSource themePauseSource;
	private AudioSource themeSource;
	private AudioSource multiplierSource;
	private AudioSource cannonSource;
	private AudioSource overheatSource;
	/// <summary>
	/// Seconds since Start. It keeps growing after the ambient track starts, and only its first
	/// pass over one second matters.
	/// </summary>
	private float timeCounter = 0;
	private bool ambientStarted = false;

	void Start ()
	{
		gameOverClip = Resources.Load ("Sounds/gameOver") as AudioClip;
		themeClip = Resources.Load ("Sounds/Paratroopers Game Over") as AudioClip;
		themeAmbientClip = Resources.Load ("Sounds/ambientSound2") as AudioClip;
		themeAmbientStressClip = Resources.Load ("Sounds/ambientStress") as AudioClip;
		themeInGameClip = Resources.Load ("Sounds/Paratroopers_d") as AudioClip;
		themePauseClip = Resources.Load ("Sounds/Paratroopers Pause Game") as AudioClip;

		attackCannonClip = Resources.Load ("Sounds/attackCannon") as AudioClip;

		bombClip = Resources.Load ("Sounds/bomb") as AudioClip;
		bombDestroyedClip = Resources.Load ("Sounds/bombDestroyed") as AudioClip;
		
		bomberLeftRightClip = Resources.Load ("Sounds/bomberLeftRight") as AudioClip;
		bomberRightLeftClip = Resources.Load ("Sounds/bomberRightLeft") as AudioClip;
		bomberDestroyedClip = Resources.Load ("Sounds/bomberDestroyed2") as AudioClip;
		
		heliLeftRightClip = Resources.Load ("Sounds/heliLeftRight2") as AudioClip;
		heliRightLeftClip = Resources.Load ("Sounds/heliRightLeft2") as AudioClip;
		heliDestroyedClip = Resources.Load ("Sounds/heliDestroyed") as AudioClip;

		openClip = Resources.Load ("Sounds/openParachute") as AudioClip;
		doubleKillClip = Resources.Load ("Sounds/double2") as AudioClip;
		paratrooperDestroyedClip = Resources.Load ("Sounds/paratrooperDestroyed2") as AudioClip;
		paratrooperDestroyedClip2 = Resources.Load ("Sounds/paratrooperDestroyed3") as AudioClip;
		paratrooperSquashedClip = Resources.Load ("Sounds/paratrooperSquashed") as AudioClip;
		parachuteDestroyedClip = Resources.Load ("Sounds/parachuteDestroyed") as AudioClip;
		parachuteDestroyedClip2 = Resources.Load ("Sounds/parachuteDestroyed2") as AudioClip;

		overheatClip = Resources.Load ("Sounds/overheat") as AudioClip;
		cannonOpenClip = Resources.Load ("Sounds/buildCannon") as AudioClip;
		cannonShotClip = Resources.Load ("Sounds/shot4") as AudioClip;

		multiplierUpClip2 = Resources.Load ("Sounds/multiplierUp2") as AudioClip;
		multiplierUpClip3 = Resources.Load ("Sounds/multiplierUp3") as AudioClip;
		multiplierUpClip4 = Resources.Load ("Sounds/multiplierUp4") as AudioClip;
		multiplierDownClip = Resources.Load ("Sounds/multiplierDown") as AudioClip;

		landClips = new AudioClip[MAX_LANDING_CLIPS];
		for (int i = 0; i < MAX_LANDING_CLIPS; i++) {
			// Clip names are 1-based, so index i holds land(i+1).
			landClips [i] = Resources.Load ("Sounds/land" + (i + 1)) as AudioClip;
		}

		// Each channel gets its own source so music and effects can overlap; a sound cuts off only
		// others on the same source, such as the two cannon sounds or the up and down multiplier
		// sounds.
		gameOverSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		themeAmbientSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		themeAmbientStressSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		themeInGameSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		themePauseSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		themeSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		multiplierSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		cannonSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		overheatSource = gameObject.AddComponent ("AudioSource") as AudioSource;

		timeCounter = 0f;
		ambientStarted = false;

		// Theme, game-over and cannon sources get a clip here with playOnAwake off; the other
		// owned sources get their clip when they are first started.
		themeSource.playOnAwake = false;
		themeSource.clip = themeClip;

		gameOverSource.playOnAwake = false;
		gameOverSource.clip = gameOverClip;

		cannonSource.playOnAwake = false;
		cannonSource.clip = cannonShotClip;
	}

	public static GameSound getInstance ()
	{
		// Looks up the object named God on every call; GameObject.Find returns null when no such
		// object exists, and the next line then throws.
		GameObject god = GameObject.Find ("God");
		GameSound g = god.GetComponent<GameSound> ();
		return g;
	}

	void Update ()
	{
		timeCounter += Time.deltaTime;

		// Waiting for more than one second starts the ambient loop once, shortly after the scene
		// begins, instead of on the first frame; the flag stops it from restarting on later
		// frames.
		if (!ambientStarted && timeCounter > 1) {
			startAmbient ();
			ambientStarted = true;
		}
	}

	public void playGameOver ()
	{
		if (Config.sound) {
			// Stopping first makes a repeated call restart the clip from its beginning instead of
			// leaving the current playback running; the other start methods use the same stop,
			// assign, play order.
			if (gameOverSource.isPlaying) {
				gameOverSource.Stop ();
			}
            
			gameOverSource.clip = gameOverClip;
			gameOverSource.Play ();
		}
	}

	public void startPauseSound ()
	{
		if (Config.sound) {
			if (themePauseSource.isPlaying) {
				themePauseSource.Stop ();
			}
            
			themePauseSource.clip = themePauseClip;
			themePauseSource.loop = true;
			themePauseSource.Play ();
		}
	}

	public void stopPauseSound ()
	{
		if (themePauseSource.isPlaying) {
			themePauseSource.Stop ();
		}
	}

	public void startAmbient ()
	{
		if (Config.sound) {
			if (themeAmbientSource.isPlaying) {
				themeAmbientSource.Stop ();
			}
            
			themeAmbientSource.clip = themeAmbientClip;
			themeAmbientSource.loop = true;
			themeAmbientSource.Play ();
		}
	}
    
	/// <summary>
	/// Play continues from the paused position after pauseAmbient, but starts the track over after
	/// stopAmbient. The clip and loop flag set by startAmbient stay on the source.
	/// </summary>
	public void resumeAmbient ()
	{
		if (Config.sound) {
			themeAmbientSource.Play ();
		}
	}
    
	public void pauseAmbient ()
	{
		if (themeAmbientSource.isPlaying) {
			themeAmbientSource.Pause ();
		}
	}
    
	public void stopAmbient ()
	{
		if (themeAmbientSource.isPlaying) {
			themeAmbientSource.Stop ();
		}
	}
    
	public void startAmbientStress ()
	{
		if (Config.sound) {
			if (themeAmbientStressSource.isPlaying) {
				themeAmbientStressSource.Stop ();
			}
            
			themeAmbientStressSource.clip = themeAmbientStressClip;
			// Unlike the other music tracks, the stress track plays once and then ends by itself.
			themeAmbientStressSource.loop = false;
			themeAmbientStressSource.Play ();
		}
	}

	public void stopAmbientStress ()
	{
		if (themeAmbientStressSource.isPlaying) {
			themeAmbientStressSource.Stop ();
		}
	}

	public void startInGameTheme ()
	{
		if (Config.sound) {
			if (themeInGameSource.isPlaying) {
				themeInGameSource.Stop ();
			}
            
			themeInGameSource.clip = themeInGameClip;
			themeInGameSource.loop = true;
			themeInGameSource.Play ();
		}
	}

	public void stopInGameTheme ()
	{
		if (themeInGameSource.isPlaying) {
			themeInGameSource.Stop ();
		}
	}

	public void playTheme ()
	{
		if (Config.sound) {
			if (themeSource.isPlaying) {
				themeSource.Stop ();
			}
            
			themeSource.clip = themeClip;
			themeSource.loop = true;
			themeSource.Play ();
		}
	}
    
	public void stopTheme ()
	{
		if (themeSource.isPlaying) {
			themeSource.Stop ();
		}
	}

	public void playOverheat ()
	{
		if (Config.sound) {
			if (overheatSource.isPlaying) {
				overheatSource.Stop ();
			}
            
			overheatSource.clip = overheatClip;
			overheatSource.Play ();
		}
	}

	public void playCannonShot ()
	{
		if (Config.sound) {
			if (cannonSource.isPlaying) {
				cannonSource.Stop ();
			}
      
			if (UnityEngine.Random.value > 0f) {
				cannonSource.clip = cannonShotClip;
			}
      
			cannonSource.Play ();
		}
	}

	/// <summary>
	/// Shares cannonSource with playCannonShot, so opening the cannon and firing it interrupt each
	/// other, and this replaces the clip left on the source.
	/// </summary>
	public void playOpenCannon ()
	{
		if (Config.sound) {
			if (cannonSource.isPlaying) {
				cannonSource.Stop ();
			}
            
			cannonSource.clip = cannonOpenClip;
			cannonSource.Play ();
		}
	}

	/// <summary>
	/// Shares multiplierSource with playMultiplierDown, so an up sound cuts off a down sound that
	/// is still playing, and the reverse.
	/// </summary>
	public void playMultiplierUp (int multiplierLevel)
	{
		if (Config.sound) {
			if (multiplierSource.isPlaying) {
				multiplierSource.Stop ();
			}
			
			if (multiplierLevel <= 2) {
				multiplierSource.clip = multiplierUpClip2;
			} else if (multiplierLevel == 3) {
				multiplierSource.clip = multiplierUpClip3;
			} else {
				multiplierSource.clip = multiplierUpClip4;
			}
            
			multiplierSource.Play ();
		}
	}

	public void playMultiplierDown ()
	{
		if (Config.sound) {
			if (multiplierSource.isPlaying) {
				multiplierSource.Stop ();
			}
            
			multiplierSource.clip = multiplierDownClip;
			multiplierSource.Play ();
		}
	}

	/// <summary>
	/// The static players below work on the caller's own source, so each enemy or soldier can sound
	/// independently; each call stops whatever that source was playing.
	/// </summary>
	public static void playOpenParachute (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, openClip);
		}
	}

	public static void playAttackCannon (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, attackCannonClip);
		}
	}

	public static void playLanded (AudioSource source)
	{
		if (Config.sound) {
			// The first argument is a float, so the float overload of Random.Range runs; it includes
			// its upper bound and returns 0 to 6, which RoundToInt turns into any of the seven indexes.
			playClip (source, landClips [Mathf.RoundToInt (UnityEngine.Random.Range (0f, MAX_LANDING_CLIPS - 1))]);
		}
	}
    
	public static void playDoubleKill (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, doubleKillClip);
		}
	}

	public static void playParatrooperDestroyed (AudioSource source)
	{
		if (Config.sound) {
			// Picks one of the two death clips with roughly even odds.
			if (UnityEngine.Random.value > 0.5f) {
				playClip (source, paratrooperDestroyedClip);
			} else {
				playClip (source, paratrooperDestroyedClip2);
			}
		}
	}
    
	public static void playParatrooperSquashed (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, paratrooperSquashedClip);
		}
	}
    
	public static void playParachuteDestroyed (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, parachuteDestroyedClip);
		}
	}

	public static void playBomb (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, bombClip);
		}
	}
    
	public static void playBombDestroyed (AudioSource source)
	{
		if (Config.sound) {
			playClip (source, bombDestroyedClip);
		}
	}

  
	public static void playBomberDestroyed (AudioSource source)
	{
		if (Config.sound) {
			// The volume is written to the caller's source and stays there for any later clip
			// played on it.
			source.volume = 0.6f;
			playClip (source, bomberDestroyedClip);
		}
	}
  
	public static void playBomberLeftRight (AudioSource source)
	{
		// The clip check uses Unity's object-to-bool test, so the sound is skipped when the clip
		// failed to load or Start has not yet run.
		if (Config.sound && bomberLeftRightClip) {
			source.volume = 0.2f;
			playClip (source, bomberLeftRightClip);
		}
	}
  
	public static void playBomberRightLeft (AudioSource source)
	{
		if (Config.sound && bomberRightLeftClip) {
			source.volume = 0.2f;
			playClip (source, bomberRightLeftClip);
		}
	}

	public static void playHeliDestroyed (AudioSource source)
	{
		if (Config.sound) {
			source.volume = 0.4f;
			playClip (source, heliDestroyedClip);
		}
	}
  
	public static void playHeliLeftRight (AudioSource source)
	{
		if (Config.sound && heliLeftRightClip) {
			source.volume = 0.2f;
			playClip (source, heliLeftRightClip);
		}
	}
  
	public static void playHeliRightLeft (AudioSource source)
	{
		if (Config.sound && heliRightLeftClip) {
			source.volume = 0.2f;
			playClip (source, heliRightLeftClip);
		}
	}

	/// <summary>
	/// Shared by all the static players; it uses the same stop, assign, play order, so a new clip
	/// replaces the current one and starts from its beginning.
	/// </summary>
	private static void playClip (AudioSource source, AudioClip aclip)
	{
		if (source.isPlaying) {
			source.Stop ();
		}

		source.clip = aclip;
		source.Play ();
	}
}
