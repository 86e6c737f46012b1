/*
 * Ramps difficulty with elapsed time and publishes the results as statics for other scripts: plane
 * interval, bomber share, fall and flight speeds, and the ammo interval. Start picks
 * platform-specific end values and resets every static, since statics outlive the component
 * between games. Each Update advances the counters and runs exactly one of three paths: the fixed
 * late-game setting after 10 minutes, starting or ticking a parachute or bomb wave, or the normal
 * linear ramps. After that it always updates the speeds and the ammo interval.
 */
using UnityEngine;

public class DifficultyController : MonoBehaviour {
    private const float INIT_PLANE_INTERVAL = 1.33f;
    private const float T0_PLANE_INTERVAL = 0.0f;
    private const float INIT_BOMB_PERC = 0.00f;
    private const float FINAL_BOMB_PERC = 0.5f;
    private const float T0_BOMB_PERC = 20.0f;
    /// <summary>
    /// The bomber share ramps over 115 s, from 20 s to 135 s.
    /// </summary>
    private const float DUR_BOMB_PERC = 135.0f - T0_BOMB_PERC;
    private const float INIT_SPEED_TIME = 20.0f;
    /// <summary>
    /// Parachute, bomber and helicopter speeds ramp over 260 s, from 20 s to 280 s.
    /// </summary>
    private const float RAMP_SPEED_TIME = 280.0f - INIT_SPEED_TIME;
    private const float INIT_JUMP_SPEED = -3.0f;
    private const float INIT_PARA_SPEED = -6.0f;
    private const float INIT_BOMB_SPEED = 10.0f;
    private const float INIT_HELI_SPEED = 1500.0f;
    private const float FINAL_HELI_SPEED = INIT_HELI_SPEED + 1000.0f;
    private const float INIT_BOMBER_SPEED = 1500.0f + 750.0f;
    private const float FINAL_BOMBER_SPEED = INIT_BOMBER_SPEED + 1250.0f;

    /// <summary>
    /// Set per platform in Start; only the final bomb speed differs (22 on mobile, 20 on desktop).
    /// </summary>
    private float FINAL_JUMP_SPEED;
    private float FINAL_PARA_SPEED;
    private float FINAL_BOMB_SPEED;
    
    private const float AMMO_ITVL_RAMP_TIME = 90.0f;
    private const float INIT_AMMO_ITVL = 0.75f;
    private const float MIN_AMMO_ITVL = 0.25f;

    const float WAVE_INIT_TIME = 120.0f;
    const float WAVE_INIT_INTERVAL = 20.0f;
    const float WAVE_DURATION = 6.0f;
    const float MIN_WAVE_INTERVAL = 20.0f;

    private float FINAL_PLANE_INTERVAL;
    private float DUR_PLANE_INTERVAL;

    public static float planeItvl;
    public static float bomberPerc;
    public static float ammoTimeCounter;
    public static float speedTimeCounter;
    public static float timeCounter;
    public static float jumpSpeed = INIT_JUMP_SPEED;
    public static float parachuteSpeed = INIT_PARA_SPEED;
    public static float bombSpeed = INIT_BOMB_SPEED;
    public static float bomberSpeed = INIT_BOMBER_SPEED;
    public static float heliSpeed = INIT_HELI_SPEED;
    public static float ammoIncreaseItvl = INIT_AMMO_ITVL;

    private static bool paraWave = false;
    private static bool bombWave = false;
    private static float WAVE_BEGIN = WAVE_INIT_TIME;
    private static float WAVE_INTERVAL = WAVE_INIT_INTERVAL;
    private static float paraWaveTimer = WAVE_DURATION;
    private static float bombWaveTimer = WAVE_DURATION;
    private static float nextParaWaveTime;
    private static float nextBombWaveTime;
    private static float nextParaWaveCounter;
    private static float nextBombWaveCounter;

    private static float startTime;

    public GameSound gameSoundScript; 

	// Use this for initialization
	void Start () {
        // Mobile ends at a longer plane interval (0.85 s) reached over 140 s; desktop ends at 0.5
        // s reached over 90 s.
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
	        FINAL_PLANE_INTERVAL = 0.85f;
	        FINAL_JUMP_SPEED = -16.0f;
	        FINAL_PARA_SPEED = -20.0f;
	        FINAL_BOMB_SPEED = 22;
	        DUR_PLANE_INTERVAL = 140.0f;
        }
        else
        {
	        FINAL_PLANE_INTERVAL = 0.50f;
	        FINAL_JUMP_SPEED = -16.0f;
	        FINAL_PARA_SPEED = -20.0f;
	        FINAL_BOMB_SPEED = 20;
	        DUR_PLANE_INTERVAL = AMMO_ITVL_RAMP_TIME;
	    }

        planeItvl = INIT_PLANE_INTERVAL;
        bomberPerc = INIT_BOMB_PERC;
        startTime = Time.time;
        WAVE_BEGIN = WAVE_INIT_TIME;
        WAVE_INTERVAL = WAVE_INIT_INTERVAL;
        nextParaWaveTime = Time.time + WAVE_BEGIN;
        // The first parachute wave is due at 120 s and the first bomb wave 20 s later, at 140 s;
        // the counters below decide when each wave starts.
        nextBombWaveTime = Time.time + WAVE_BEGIN + WAVE_INTERVAL;
        nextParaWaveCounter = WAVE_BEGIN;
        nextBombWaveCounter = WAVE_BEGIN + WAVE_INTERVAL;
        paraWaveTimer = WAVE_DURATION;
        bombWaveTimer = WAVE_DURATION;
        paraWave = false;
        bombWave = false;
        jumpSpeed = INIT_JUMP_SPEED;
        parachuteSpeed = INIT_PARA_SPEED;
        bombSpeed = INIT_BOMB_SPEED;
        bomberSpeed = INIT_BOMBER_SPEED;
        heliSpeed = INIT_HELI_SPEED;
        ammoIncreaseItvl = INIT_AMMO_ITVL;
        ammoTimeCounter = 0;
        speedTimeCounter = 0;
        timeCounter = 0;
        GameObject god = GameObject.Find("God");
        gameSoundScript = god.GetComponent<GameSound>();
	}
	
    void Update()
    {
        timeCounter += Time.deltaTime;
        nextParaWaveCounter -= Time.deltaTime;
        nextBombWaveCounter -= Time.deltaTime;
	    // From 10 minutes on this branch wins every frame, so waves and ramps stop; planeItvl
	    // becomes half the final interval (0.25 s on desktop) and bomberPerc becomes 1.
	    if (timeCounter > 10 * 60.0f)
	    {
	        planeItvl = FINAL_PLANE_INTERVAL * 0.5f;
	        bomberPerc = 1.0f;
	    }
        else if ((!paraWave) && (nextParaWaveCounter < 0))
        {
            startParaWave();
            gameSoundScript.startAmbientStress();
        }
        else if ((!bombWave) && (nextBombWaveCounter < 0))
        {
            startBombWave();
            gameSoundScript.startAmbientStress();
        }
        else if ((!paraWave) && (!bombWave))
        {
            setPlaneItvl();
            setBomberPerc();
        }
	    else if (paraWave)
	    {
	        paraWaveTimer -= Time.deltaTime;
	        if (paraWaveTimer < 0)
	        {
	            paraWave = false;
	            paraWaveTimer = WAVE_DURATION;
	            // MIN_WAVE_INTERVAL equals WAVE_INIT_INTERVAL (both 20), so the interval stays 20
	            // and the next wave of this kind comes 40 s after this one ends.
	            WAVE_INTERVAL = Mathf.Max(MIN_WAVE_INTERVAL, WAVE_INTERVAL - 1.5f);
                nextParaWaveTime = Time.time + 2*WAVE_INTERVAL;
                nextParaWaveCounter = 2 * WAVE_INTERVAL;
	        }
	    }
	    else if (bombWave)
	    {
	        bombWaveTimer -= Time.deltaTime;
	        if (bombWaveTimer < 0)
	        {
	            bombWave = false;
	            bombWaveTimer = WAVE_DURATION;
	            WAVE_INTERVAL = Mathf.Max(MIN_WAVE_INTERVAL, WAVE_INTERVAL - 1.5f);
                nextBombWaveTime = Time.time + 2 * WAVE_INTERVAL;
                nextBombWaveCounter = 2 * WAVE_INTERVAL;
	        }
	    }
        updateSpeeds();
        updateAmmoItvl();
    }

    void updateAmmoItvl()
    {
        ammoTimeCounter += Time.deltaTime;
        if (ammoTimeCounter > AMMO_ITVL_RAMP_TIME)
        {
            // After 90 s the interval falls linearly from 0.75 s to 0.25 s, reached at 270 s; e.g.
            // at 180 s it is 0.75 - 0.5 * 90 / 180 = 0.5 s.
            ammoIncreaseItvl = INIT_AMMO_ITVL - (INIT_AMMO_ITVL - MIN_AMMO_ITVL) * (ammoTimeCounter - AMMO_ITVL_RAMP_TIME) / (270.0f - AMMO_ITVL_RAMP_TIME);
            ammoIncreaseItvl = Mathf.Max(ammoIncreaseItvl, MIN_AMMO_ITVL);
        }
    }

    void updateSpeeds()
    {
        speedTimeCounter += Time.deltaTime;
        if (speedTimeCounter > INIT_SPEED_TIME)
        {
	        // Speeds are negative, so the jump speed grows from -3 to -16 by 191.6 s and Max below
	        // clamps it there; the bomb speed ramps until 410 s.
	        jumpSpeed = INIT_JUMP_SPEED + (FINAL_JUMP_SPEED - INIT_JUMP_SPEED) * (speedTimeCounter - INIT_SPEED_TIME) / (191.6f - INIT_SPEED_TIME);
	        parachuteSpeed = INIT_PARA_SPEED + (FINAL_PARA_SPEED - INIT_PARA_SPEED) * (speedTimeCounter - INIT_SPEED_TIME) / RAMP_SPEED_TIME;

            bombSpeed = INIT_BOMB_SPEED + (FINAL_BOMB_SPEED - INIT_BOMB_SPEED) * (speedTimeCounter - INIT_SPEED_TIME) / (410.0f - INIT_SPEED_TIME);
	        // E.g. at 150 s: 2250 + 1250 * 130 / 260 = 2875, capped at 3500 from 280 s on.
	        bomberSpeed = INIT_BOMBER_SPEED + 1250.0f * (speedTimeCounter - INIT_SPEED_TIME) / RAMP_SPEED_TIME;
	        heliSpeed = INIT_HELI_SPEED + 1000.0f * (speedTimeCounter - INIT_SPEED_TIME) / RAMP_SPEED_TIME;
	        jumpSpeed = Mathf.Max(jumpSpeed, FINAL_JUMP_SPEED);
	        parachuteSpeed = Mathf.Max(parachuteSpeed, FINAL_PARA_SPEED);
	        bombSpeed = Mathf.Min(bombSpeed, FINAL_BOMB_SPEED);
	        bomberSpeed = Mathf.Min(bomberSpeed, FINAL_BOMBER_SPEED);
	        heliSpeed = Mathf.Min(heliSpeed, FINAL_HELI_SPEED);
        }
    }

    void startParaWave()
    {
        paraWave = true;
        paraWaveTimer = WAVE_DURATION;
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
            // The wave interval is a fraction of the final interval: mobile 0.85 * 0.75 = 0.6375
            // s, desktop 0.5 * 0.85 = 0.425 s. bomberPerc drops to 0.
            planeItvl = FINAL_PLANE_INTERVAL * INIT_AMMO_ITVL;
        }
        else
        {
            planeItvl = FINAL_PLANE_INTERVAL * 0.85f;
        }
        bomberPerc = 0.0f;
    }

    void startBombWave()
    {
        bombWave = true;
        bombWaveTimer = WAVE_DURATION;
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
            // Both platforms use 0.75 of the final interval (0.375 s on desktop, 0.6375 s on
            // mobile), with bomberPerc at 1.
            planeItvl = FINAL_PLANE_INTERVAL * INIT_AMMO_ITVL;
        }
        else
        {
            planeItvl = FINAL_PLANE_INTERVAL * INIT_AMMO_ITVL;
        }
        bomberPerc = 1.0f;
    }

    void setPlaneItvl()
    {
        if (Time.time - startTime > T0_PLANE_INTERVAL)
        {
            // Linear from 1.33 s to the final interval; e.g. on desktop at 45 s: 1.33 + (0.5 -
            // 1.33) * 0.5 = 0.915 s. It uses time since startTime, so after a wave the ramp
            // resumes where it would be.
            planeItvl = INIT_PLANE_INTERVAL + (FINAL_PLANE_INTERVAL - INIT_PLANE_INTERVAL) * Mathf.Min(1.0f, (Time.time - startTime) / DUR_PLANE_INTERVAL);
        }
    }

    void setBomberPerc()
    {
        if (Time.time - startTime > T0_BOMB_PERC)
        {
            // Rises from 0 at 20 s to 0.5 at 135 s; e.g. 0.25 at 77.5 s.
            bomberPerc = INIT_BOMB_PERC + FINAL_BOMB_PERC * Mathf.Min(1.0f, (Time.time - startTime - T0_BOMB_PERC) / DUR_BOMB_PERC);
        }
    }
}
