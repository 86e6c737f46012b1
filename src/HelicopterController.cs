/*
 * Drives one enemy helicopter from spawn to removal. While it flies, its 3D parts are hidden, a
 * plane flips through eight pre-rendered textures, the rotor spins, and a paratrooper copy rides
 * along until it is released past a random drop point. A missile trigger turns the craft into
 * loose physics pieces that are pushed apart and removed after EXPLOSION_TIME, while flying past
 * the far edge counts as a miss. generateInitialConditions has to be called after instantiating,
 * since Update reads the speed, passenger and drop point it sets.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
	/// <summary>
	/// Seconds each pre-rendered frame stays on the plane; the check runs once per frame, so the
	/// real swap rate is also limited by the frame rate.
	/// </summary>
	private const float STATIC_ROTATION_TIME = 0.02f;
	private float staticRotationCounter;
	private int staticTxtIdx;

	private Transform staticPlane;

	public int directionX = 1;
	public static float MAX_SPEED_X = 1750f;
	public static float MIN_SPEED_X = 1500f;
	public float speedX;
	public float DROP_PROBABILITY = 1f;

	public bool isHit = false;
	public float hitTime;
	public float EXPLOSION_TIME = 0.8f;
	public float dropX;
	public bool willDrop = false;
	public bool hasDropped = false;
	public float dropTime;
	public bool forever;
	public Transform soldierPrefab;
	public Transform paratrooper;

	private Vector3 explosionCenter;
	private Collider[] colliders;
	private float explosionRadius = 20.0f;
	private float explosionPower = 4.125e3f;
	private float upwardsDistance = 5f;
	public static bool EXPLOSION_PHYSICS = false;
	/// <summary>
	/// Shared by all helicopters and loaded once; later instances skip entries that are already
	/// filled.
	/// </summary>
	private static Texture[] staticTxts = new Texture[8];
	private Transform helix;
	private Rigidbody rigid;
	private Rigidbody body;
	private Collider col;
	/// <summary>
	/// The offsets put the passenger below the origin and one unit toward the flight direction; the
	/// scales shrink it while carried and enlarge it when it jumps.
	/// </summary>
	private Vector3 SOLDIER_INSIDE_TRANSLATE_RIGHT = new Vector3 (1f, -2f, 0);
	private Vector3 SOLDIER_INSIDE_TRANSLATE_LEFT = new Vector3 (-1f, -2f, 0);
	private Vector3 SOLDIER_JUMPED_TRANSLATE = new Vector3 (0f, 0f, 5f);
	private Vector3 SOLDIER_INSIDE_SCALE = new Vector3 (0.2f, 0.2f, 0.2f);
	private Vector3 SOLDIER_JUMPED_SCALE = new Vector3 (0.4f, 0.4f, 0.4f);

	void Start ()
	{
		findHelix (transform);
		staticPlane = transform.Find ("HeliPlane");
		initStaticTextures ();
		dontRenderGeo ();
	}

	private void initStaticTextures ()
	{
		for (int i = 0; i < staticTxts.Length; i++) {
			if (!staticTxts [i]) {
				staticTxts [i] = Resources.Load ("staticRenders/heli" + (i + 1) + "_static") as Texture;
			}
		}
	}

	private void dontRenderGeo ()
	{
		disableRenderer (transform);
	}

	/// <summary>
	/// Recurses through the hierarchy but skips any child tagged Fake along with everything under
	/// it, so those parts stay visible while the rest is hidden.
	/// </summary>
	private void disableRenderer (Transform t)
	{
		foreach (Transform child in t) {
			if (child.gameObject.tag != "Fake") {
				disableRenderer (child);
            
				if (child.renderer) {
					child.renderer.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Used on a hit, the reverse of disableRenderer: it shows Blowable parts and hides Fake parts
	/// at any depth, and untagged parts keep their current state.
	/// </summary>
	private void renderGeo (Transform t)
	{
		foreach (Transform child in t) {
			renderGeo (child);
            
			if (child.gameObject.tag == "Blowable") {
				if (child.renderer) {
					child.renderer.enabled = true;
				}
			} else if (child.gameObject.tag == "Fake") {
				if (child.renderer) {
					child.renderer.enabled = false;
				}
			}
		}
	}

	private void findHelix (Transform trans)
	{
		// The search does not continue below a match, and if several children share the name the
		// last one visited is kept; Update needs one to exist.
		foreach (Transform child in trans) {
			if (child.name == "Heli_cima") {
				helix = child;
			} else {
				findHelix (child);
			}
		}
	}

	public void generateInitialConditions (int directionX)
	{
		// Speed is drawn within 20% of the current difficulty speed and applied as a single force,
		// so the actual speed also depends on the body's mass and drag.
		speedX = Random.Range (0.8f * DifficultyController.heliSpeed, 1.2f * DifficultyController.heliSpeed);
    
		this.directionX = directionX;

		if (rigidbody) {
			rigidbody.AddForce (new Vector3 (directionX * speedX, 0, 0));
		}

		if (soldierPrefab) {
			if (directionX > 0) {
				paratrooper = Instantiate (soldierPrefab, transform.position + SOLDIER_INSIDE_TRANSLATE_RIGHT, Quaternion.AngleAxis (0f, new Vector3 (0f, 0f, 1f))) as Transform;
			} else {
				paratrooper = Instantiate (soldierPrefab, transform.position + SOLDIER_INSIDE_TRANSLATE_LEFT, Quaternion.AngleAxis (0f, new Vector3 (0f, 0f, 1f))) as Transform;
			}
            
			adjustParatrooper (paratrooper);
			// Only the passenger's children lose their bodies and colliders; its own Rigidbody
			// stays, so the next lines can push it along with the helicopter and Update can later
			// switch its gravity on.
			removeRigidBodiesAndColliders (paratrooper);

			if (paratrooper.rigidbody) {
				paratrooper.rigidbody.AddForce (new Vector3 (directionX * speedX, 0, 0));
			}

			// With the default DROP_PROBABILITY of 1, this is nearly always true.
			if (Random.Range (0.0f, 1.0f) < DROP_PROBABILITY) {
				willDrop = true;
				

				dropX = 0f;
				
				// Redraws until the drop point is at least 11 units from x = 0. dropX lies between
				// LEFT+MARGIN and RIGHT−MARGIN, measured from the edge the craft enters from; for
				// instance, with edges at -100 and 100 and a margin of 10, gap runs 0 to 180, and
				// a rightward gap of 95 gives x = 5, which is redrawn.
				while(dropX > -11 && dropX < 11){
					float gap = Random.Range (0.0f, 1.0f)*
						(Scenario.RIGHT_GENERATOR_X - Scenario.LEFT_GENERATOR_X - 2*Scenario.MARGIN_X);
					
					if (directionX > 0) {
						dropX = Scenario.LEFT_GENERATOR_X + Scenario.MARGIN_X + gap;
					} else {
						dropX = Scenario.RIGHT_GENERATOR_X - Scenario.MARGIN_X - gap;
					}
				}
			} else {
				willDrop = false;
			}
		}
	}

	private void adjustParatrooper (Transform t)
	{
		// Turns the passenger half a turn about Y and shrinks it to riding size.
		t.Rotate (new Vector3(0, 180, 0));
		t.localScale = SOLDIER_INSIDE_SCALE;
	}

	void Update ()
	{
		if (!isHit) {
			helix.Rotate (0, 600 * Time.deltaTime, 0);
			
			staticRotationCounter += Time.deltaTime;
			
			if (staticRotationCounter > STATIC_ROTATION_TIME) {
				staticRotationCounter = 0.0f;
				staticTxtIdx++;
				// staticTxtIdx only grows; the modulo keeps the texture index within 0 to 7.
				staticPlane.renderer.material.mainTexture = staticTxts [staticTxtIdx % staticTxts.Length];
			}
			
			if (!forever) { 
				if (directionX > 0) {
					// Passing the far edge by MARGIN_X counts as a missed helicopter; a passenger
					// still aboard is removed with it, while one already dropped stays in play.
					if (transform.position.x > Scenario.RIGHT_GENERATOR_X + Scenario.MARGIN_X) {
						Score.missedHeli (transform);
						Destroy (gameObject);
						if (!hasDropped && paratrooper)
							Destroy (paratrooper.gameObject);
					}
				} else {
					if (transform.position.x < Scenario.LEFT_GENERATOR_X - Scenario.MARGIN_X) {
						Score.missedHeli (transform);
						Destroy (gameObject);
						if (!hasDropped && paratrooper)
							Destroy (paratrooper.gameObject);
					}
				}
	
				if (willDrop && !hasDropped) {
					if (directionX > 0) {
						if (transform.position.x > dropX) {
							// Moves the passenger 15 units below the craft, turns on its gravity
							// and sets hasDropped so the release happens only once.
							paratrooper.transform.position = transform.position + new Vector3(0f, -15f, 0f);
							paratrooper.rigidbody.useGravity = true;
							hasDropped = true;
                        
							SoldierController s = paratrooper.GetComponent<SoldierController> ();
		
							s.jump ();
							s.setScale (SOLDIER_JUMPED_SCALE);
						}
					}

					if (directionX < 0) {
						if (transform.position.x < dropX) {
							paratrooper.transform.position = transform.position + new Vector3(0f, -15f, 0f);
							paratrooper.rigidbody.useGravity = true;
							hasDropped = true;
							
							SoldierController s = paratrooper.GetComponent<SoldierController> ();
		
							s.jump ();
							s.setScale (SOLDIER_JUMPED_SCALE);
						}
					}
				}
			}
		} else {
			if (!forever) {
				// After a hit, the wreck stays for EXPLOSION_TIME seconds so the pieces can fly,
				// unless forever is set.
				if (Time.time > hitTime + EXPLOSION_TIME) {
					Destroy (gameObject);
				}
			}

			// A passenger not yet dropped is removed along with the wrecked craft.
			if (!hasDropped && paratrooper)
				Destroy (paratrooper.gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Matches the name Unity gives instantiated copies of the Missile prefab.
		if (other.name == "Missile(Clone)") {
			if (!isHit) {
				// The order matters: decon gives the Blowable parts rigidbodies before explode
				// pushes them, and isHit stops a second missile from repeating the sequence.
				isHit = true;
				hitTime = Time.time;
				decon ();
				renderGeo (transform);
				explode (other);
				Score.heliDestroyed (transform);
				GameSound.playHeliDestroyed (GetComponent<AudioSource>());
				Destroy (other.gameObject);
			}
		}
	}

	void OnControllerColliderHit (ControllerColliderHit hit)
	{
	}

	public void explode (Collider other)
	{
		explosionCenter = other.transform.position;
		colliders = Physics.OverlapSphere (explosionCenter, explosionRadius);
		addExplosionForces (transform);
	}
    
	/// <summary>
	/// Walks the whole hierarchy and pushes every child rigidbody away from the missile's position,
	/// using radius 20 and an upward modifier of 5.
	/// </summary>
	private void addExplosionForces (Transform trans)
	{
		foreach (Transform child in trans) {
			if (child) {
				addExplosionForces (child);
            
				if (child.rigidbody) {
					child.rigidbody.AddExplosionForce (
						explosionPower,
						explosionCenter,
						explosionRadius,
						upwardsDistance);					
				} 
			}
		}
	}

	/// <summary>
	/// Removes the helicopter's own collider and body so it stops taking hits and no longer moves
	/// as one piece, then frees the Blowable parts; Destroy takes effect at the end of the frame.
	/// </summary>
	public void decon ()
	{
		collider.isTrigger = false;
		Destroy (GetComponent<Collider> ());
		Destroy (GetComponent<Rigidbody> ());
		enableBodies (transform);
	}

	private void enableBodies (Transform trans)
	{		
		foreach (Transform child in trans) {
			enableBodies (child);
            
			if (child.gameObject.tag == "Blowable") {
				rigid = child.GetComponent<Rigidbody> ();
            
				if (rigid) {
					rigid.useGravity = true;
					rigid.isKinematic = false;
				} else {
					child.gameObject.AddComponent ("Rigidbody");
					EXPLOSION_PHYSICS = false;
                    
					if (EXPLOSION_PHYSICS) {
						child.gameObject.AddComponent ("BoxCollider");
					}
                    
					child.rigidbody.useGravity = true;
					child.rigidbody.isKinematic = false;
				}
			}
		}
	}

	/// <summary>
	/// Marks every descendant rigidbody kinematic.
	/// </summary>
	private void setInnerKinematic (Transform trans)
	{
		foreach (Transform child in trans) {
			setInnerKinematic (child);
            
			body = child.GetComponent<Rigidbody> ();
            
			if (body) {
				body.isKinematic = true;
			}
		}
	}

	private void removeRigidBodiesAndColliders (Transform trans)
	{
		foreach (Transform child in trans) {
			removeRigidBodiesAndColliders (child);
            
			body = child.GetComponent<Rigidbody> ();
            
			if (body) {
				Destroy (body);
			}

			col = child.GetComponent<Collider> ();
            
			if (col) {
				Destroy (col);
			}
		}
	}
}
