/*
 * Spawns enemy aircraft on a timer. After a startup delay, Update picks a helicopter or a bomber
 * using the difficulty's bomber share and instantiates it at the left or right generator point. It
 * then schedules the next spawn a random interval later. Each spawn starts its directional sound
 * and strips rigidbodies and colliders from every descendant, so only the root keeps its own. It
 * then rotates the plane and, for leftward flights, mirrors the sprite before giving the
 * controller its payload prefab and direction. Awake runs one throwaway helicopter through the
 * same spawn path before any timing starts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlaneGenerator : MonoBehaviour {

	/// <summary>
	/// Seconds after Start before the first plane may spawn.
	/// </summary>
	public float STARTUP_TIME = 3.0f;
	public float startTime = 0.0f;
	public bool stopped    = false;
	public bool paused     = false;
	
	public Transform helicopter;
	public Transform bomber;
	public Transform soldier;
	public Transform bomb;

    public static float minSpeed;
    public static float maxSpeed;
	
	private float lastPlaneTime        = 0.0f;
	private float nextPlaneTime        = 0.0f;
    /// <summary>
    /// Scratch slots reused by the recursive component walks below; they carry no meaning from one
    /// call to the next.
    /// </summary>
    private Rigidbody body;
    private Collider col;

	// rotations
    private Vector3 turnedRight = new Vector3(0.0f, +90.0f, 0.0f);
    private Vector3 turnedLeft  = new Vector3(0.0f, -90.0f, 0.0f);

	void Start() {
		startTime = Time.time;
	}

	// spawns and destroys a throwaway helicopter at startup so the first real plane shows up without a hiccup
	void Awake() {
		createBogusHeliToSpeedUp();
	}

	private void createBogusHeliToSpeedUp() {
		// Passing false skips setupHeliInitialConditions, so this heli gets no rotation, soldier
		// prefab or initial conditions before it is exploded and destroyed.
		Transform h  = generateHeli(false); // don't generate a soldier
        HelicopterController cc = h.gameObject.GetComponent<HelicopterController>();
        cc.decon();
        cc.explode( h.gameObject.GetComponent<BoxCollider>() );
        Destroy(h.gameObject);
    }

    void Update() {
        if (!stopped) {
            // Spawning begins only once STARTUP_TIME seconds have passed since Start. A
            // nextPlaneTime of 0 means nothing has been scheduled yet, so the first eligible frame
            // spawns at once.
            if (Time.time - startTime > STARTUP_TIME) {
                if (nextPlaneTime == 0.0f || Time.time > nextPlaneTime) {
                    lastPlaneTime = Time.time;
                    generatePlane();
                    scheduleNextPlane();
                }
			}
		}
	}

	public void stopPlanes() {
		this.stopped = true;
	}

	private void generatePlane() {
		
	    // A roll at or below bomberPerc picks a bomber, so a bomberPerc of 0.3 gives about 30%
	    // bombers and 70% helicopters.
	    if ( Random.Range(0.0f, 1.0f) > DifficultyController.bomberPerc ) {
			generateHeli(true);
	    } else  {
			generateBomber();
	    }
	}

	private Transform generateHeli(bool withSoldier) {
        int direction_x;
        Transform heli;

        // Coin flip for the side: above 0.5 spawns at the left generator flying right (+1),
        // otherwise at the right generator flying left (-1).
        if ( Random.Range(0.0f, 1.0f) > 0.5f ) {
            // going left to right;
            direction_x = 1;
            heli = (Transform) Instantiate(helicopter, Scenario.LEFT_GENERATOR, Quaternion.identity);  
            GameSound.playHeliLeftRight(heli.GetComponent<AudioSource>());
        } else {
            direction_x = -1;
            heli = (Transform) Instantiate(helicopter, Scenario.RIGHT_GENERATOR, Quaternion.identity);  
            GameSound.playHeliRightLeft(heli.GetComponent<AudioSource>());
        }

		// Only descendants are stripped; the root object keeps its own rigidbody and collider.
		removeRigidBodiesAndColliders(heli);
		
        if (withSoldier) {
			setupHeliInitialConditions(heli, direction_x);
	    }

		return heli;
	}
	
	private Transform generateBomber() {

        int direction_x;
        Transform bomber;

        if ( Random.Range(0.0f, 1.0f) > 0.5f ) {
            // going left to right;
            direction_x = 1;
            bomber = (Transform) Instantiate(this.bomber, Scenario.LEFT_GENERATOR, Quaternion.identity);  
            GameSound.playBomberLeftRight(bomber.GetComponent<AudioSource>());
        } else {
            direction_x = -1;
            bomber = (Transform) Instantiate(this.bomber, Scenario.RIGHT_GENERATOR, Quaternion.identity);  
            GameSound.playBomberRightLeft(bomber.GetComponent<AudioSource>());
        }

		removeRigidBodiesAndColliders(bomber);
		setupBomberInitialConditions(bomber, direction_x);

		return bomber;
	}

	private void scheduleNextPlane() {
		// The interval is drawn between planeItvl and 1.33 times it, e.g. a planeItvl of 3 puts
		// the next spawn 3 to 3.99 seconds from now.
		nextPlaneTime = Time.time + Random.Range(DifficultyController.planeItvl, DifficultyController.planeItvl * 1.33f);
	}

	private void setupHeliInitialConditions(Transform heli, int directionX) {
        HelicopterController cc = (HelicopterController) heli.gameObject.GetComponent("HelicopterController");
		// Turns the model 90 degrees about Y so it faces its travel direction.
		if ( directionX > 0 ) {
			heli.Rotate(turnedRight);
		} else {
			heli.Rotate(turnedLeft);

            // Put texture into heli
            Transform texTrans = heli.Find("HeliPlane");
            // For leftward flight the HeliPlane child gets a fixed rotation and its texture is
            // flipped horizontally. A scale of -1 mirrors U, and an offset of 1 shifts it back
            // into the 0..1 range.
            texTrans.rotation = Quaternion.Euler(new Vector3(90f, 180f, 0f));
            texTrans.GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1f, 1f);
            texTrans.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(1f, 0f);
        }
        
        // The prefab must be set before generateInitialConditions, which receives the direction
        // sign.
        cc.soldierPrefab = soldier;
		cc.generateInitialConditions(directionX);
	}
	
	private void setupBomberInitialConditions(Transform bomber, int directionX) {
        BomberController cc = (BomberController) bomber.gameObject.GetComponent("BomberController");
		if ( directionX > 0 ) {
			bomber.Rotate(turnedRight);
		} else {
			bomber.Rotate(turnedLeft);

			// put texture into bomber
			Transform texTrans = bomber.Find("BomberPlane");
            // Same mirroring as the helicopter path, applied to the BomberPlane child.
            texTrans.rotation = Quaternion.Euler(new Vector3(90f, 180f, 0f));
            texTrans.GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1f, 1f);
            texTrans.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(1f, 0f);
        }
        
        cc.bombPrefab = bomb;
		cc.generateInitialConditions(directionX);
	}

	// this sets all child rigidBodies to be kinematic, for when something gets out of the camera view, so they don't conflict with ground and other objects
	private void setInnerKinematic(Transform trans) {
        // Each child's subtree is handled before the child itself. The truth test skips children
        // that Unity reports as destroyed.
        foreach (Transform child in trans) {
			if (child) {
				setInnerKinematic(child); // recursively loop inside
				body = child.GetComponent<Rigidbody>();
				if(body) {
                    body.isKinematic = true;
                    body.useGravity = false;
                }
            }
		}
	}

	// when we spawn a heli, we initially create it's rigidbodies, but remove them, there's one parent rigidbody, so we can use it for recycling movement, and the rest are unnecessary
	private void removeRigidBodiesAndColliders(Transform trans) {
        
        foreach (Transform child in trans) {
            // Recursing first clears grandchildren before the child's own components. Destroy
            // takes effect at the end of the frame, so the components are still present while this
            // walk runs.
            removeRigidBodiesAndColliders(child); // recursively loop inside         
          	body = child.GetComponent<Rigidbody>();
            if(body) {
                Destroy(body);
            }  
    		col = child.GetComponent<Collider>();            
            if(col) {
                Destroy(col);
            } 
        }    
	}
}
