/*
 * Drives one enemy bomber: it flies sideways after a one-off push, carries a small bomb, releases
 * it at a chosen x, and breaks into physics pieces when a missile trigger hits it. The spawner
 * must call generateInitialConditions to set speed, direction, the bomb and the drop point; Update
 * then handles leaving the field, the release and cleanup after a hit. While flying, only
 * Fake-tagged subtrees render. On a hit, decon makes the Blowable parts dynamic, renderGeo swaps
 * the Fake visuals for those parts, and explode pushes them apart.
 */
using UnityEngine;

public class BomberController : MonoBehaviour {

    public float speedX;
    /// <summary>
    /// +1 moves toward increasing x and -1 toward decreasing x; generateInitialConditions
    /// overwrites it.
    /// </summary>
    public int directionX = 1;
    /// <summary>
    /// Compared with Random.Range(0,1) using &lt;, so at 1.0 every bomber that spawns a bomb also
    /// gets a drop point.
    /// </summary>
    public float DROP_PROBABILITY = 1.0f;

    public bool isHit = false;
    public float EXPLOSION_TIME = 0.8f;
    public float hitTime;

    /// <summary>
    /// Static, so it applies to every bomber: when true, enableBodies also gives each newly added
    /// debris Rigidbody a BoxCollider.
    /// </summary>
    public static bool EXPLOSION_PHYSICS = true;

    /// <summary>
    /// Radius, force and upwards modifier passed to AddExplosionForce for every debris body.
    /// </summary>
    private float explosionRadius = 20.0f;
    private float explosionPower = 3750.0f;
    private float upwardsDistance = 5.0f;

    public float dropX;
    public bool willDrop;
    public bool hasDropped = false;
    public float dropTime = 0.0f;
    /// <summary>
    /// When true, Update skips the exit check, the release and the timed destroy after a hit.
    /// </summary>
    public bool forever = false;
    public Transform bombPrefab;
    /// <summary>
    /// Spawned in generateInitialConditions; it rides with the bomber until hasDropped, and until
    /// then it is destroyed together with the bomber.
    /// </summary>
    public Transform bomb;

    private Vector3 explosionCenter;
    private Collider[] colliders;

    private Rigidbody rigid;
    private Rigidbody body;
    private Collider col;

    /// <summary>
    /// Spawn offsets for the carried bomb, chosen by directionX.
    /// </summary>
    private Vector3 BOMB_INSIDE_TRANSLATE_RIGHT = new Vector3(1.0f,-2.0f,0.0f);
    private Vector3 BOMB_INSIDE_TRANSLATE_LEFT = new Vector3(-1.0f,-2.0f,0.0f);
    private Vector3 BOMB_DROPPED_TRANSLATE = new Vector3(0.0f, 0.0f, 5.0f);

    /// <summary>
    /// The bomb is shrunk to 0.1 while carried and enlarged to 0.66 on release.
    /// </summary>
    private Vector3 BOMB_INSIDE_SCALE = new Vector3(0.1f,0.1f,0.1f);
    private Vector3 BOMB_DROPPED_SCALE = new Vector3(0.66f,0.66f,0.66f);

	// Use this for initialization
	void Start () {
	    // Hides the detailed geometry so that only Fake-tagged subtrees show until a hit.
	    dontRenderGeo();
	}

    void dontRenderGeo()
    {
         disableRenderer(this.transform);
    }

    void disableRenderer(Transform t)
    {
        foreach (Transform child in t)
        {
            // A Fake-tagged child is neither hidden nor visited, so its whole subtree keeps
            // rendering.
            if (child.gameObject.tag != "Fake")
            {
                disableRenderer(child);
                if (child.renderer)
                {
                    child.renderer.enabled = false;
                }
            }
        } 
    }

    void renderGeo(Transform t)
    {
        foreach (Transform child in t)
        {
            // Recurses before testing the tag, so every level is visited whatever its parent's
            // tag, unlike disableRenderer.
            renderGeo(child);
            if (child.gameObject.tag == "Blowable")
            {
                if (child.renderer)
                {
                    child.renderer.enabled = true;
                }
            }
            else if (child.gameObject.tag == "Fake")
            {
                if (child.renderer)
                {
                    child.renderer.enabled = false;
                }
            }
        }
    }
    
    public void generateInitialConditions(int directionX)
    {
        // ±20% around the current difficulty value; e.g. bomberSpeed 2250 gives 1800 to 2700.
        speedX = Random.Range(0.8f * DifficultyController.bomberSpeed, 1.2f * DifficultyController.bomberSpeed);
        this.directionX = directionX;

        if (this.rigidbody)
        {
            // The bomber is pushed only this once; this script adds no further thrust.
            this.rigidbody.AddForce(new Vector3(directionX * speedX, 0.0f, 0.0f));
        }

        if (bombPrefab)
        {
            if (directionX > 0)
            {
                bomb = (Transform)Instantiate(bombPrefab, transform.position + BOMB_INSIDE_TRANSLATE_RIGHT, Quaternion.identity);
            }
            else
            {
                bomb = (Transform)Instantiate(bombPrefab, transform.position + BOMB_INSIDE_TRANSLATE_LEFT, Quaternion.identity);
            }
            // Turned 180° about Y and shrunk so it sits inside the bomber.
            adjustBomb(bomb);

            // Only the bomb's descendants lose their bodies and colliders, so its parts neither
            // collide nor separate. Its root rigidbody stays and gets the same push as the bomber.
            removeRigidBodiesAndColliders(bomb);

            if (bomb.rigidbody)
            {
                bomb.rigidbody.AddForce(new Vector3(directionX * speedX, 0.0f, 0.0f));
            }

            if (Random.Range(0.0f, 1.0f) < DROP_PROBABILITY)
            {
                willDrop = true;

                // Starting at 0 forces at least one pass; the loop rerolls until dropX lies
                // outside -11..11, so no release happens over that central band.
                dropX = 0;
                while (dropX > -11 && dropX < 11)
                {
                    // Random offset across the span between the generators, less a margin at each
                    // end, measured from the side the bomber enters.
                    float rand = Random.Range(0.0f, 1.0f) * (Scenario.RIGHT_GENERATOR_X - Scenario.LEFT_GENERATOR_X - 2 * Scenario.MARGIN_X);
                    if (directionX > 0)
                    {
                        dropX = Scenario.LEFT_GENERATOR_X + Scenario.MARGIN_X + rand;
                    }
                    else
                    {
                        dropX = Scenario.RIGHT_GENERATOR_X - Scenario.MARGIN_X - rand;
                    }
                }
            }
            else
            {
                willDrop = false;
            }
        }
    }

    void adjustBomb(Transform t)
    {
        t.Rotate(0.0f, 180.0f, 0.0f);
        t.localScale = BOMB_INSIDE_SCALE;
    }

	// Update is called once per frame
	void Update () {
        if (!isHit)
        {
            BombController bombController;
            if (!forever)
            {
                if (directionX > 0)
                {
                    // Past the far generator by the margin counts as a miss. Destroy takes effect
                    // at the end of the frame, so the rest of Update still runs this frame.
                    if (transform.position.x > Scenario.RIGHT_GENERATOR_X + Scenario.MARGIN_X)
                    {
                        Score.missedBomber(transform);
                        Destroy(gameObject);
                        // A released bomb carries on by itself; an unreleased one is removed with
                        // its bomber.
                        if (!hasDropped && bomb)
                        {
                            Destroy(bomb.gameObject);
                        }
                    }
                }
                else
                {
                    if (transform.position.x < Scenario.LEFT_GENERATOR_X - Scenario.MARGIN_X)
                    {
                        Score.missedBomber(transform);
                        Destroy(gameObject);
                        if (!hasDropped && bomb)
                        {
                            Destroy(bomb.gameObject);
                        }
                    }
                }

                // Both direction blocks below run the same release sequence; only the test for
                // crossing dropX differs.
                if (willDrop && (!hasDropped))
                {
                    if (directionX > 0)
                    {
                        if (transform.position.x > dropX)
                        {
                            // The bomb is placed 15 units under the bomber, launched and enlarged,
                            // and its inherited velocity is zeroed so that only the aiming force
                            // moves it.
                            bomb.transform.position = transform.position + new Vector3(0.0f, -15.0f, 0.0f);
                            hasDropped = true;
                            bombController = bomb.GetComponent<BombController>();
                            bombController.launch();
                            bomb.localScale = BOMB_DROPPED_SCALE;
                            bomb.rigidbody.velocity = Vector3.zero;
                            // The force is the unnormalized vector to (0, 0, ACTION_Z) times
                            // bombSpeed, so a bomb released farther from that point gets a
                            // proportionally larger push.
                            bomb.rigidbody.AddForce((new Vector3(0.0f, 0.0f, Scenario.ACTION_Z) - bomb.transform.position) * DifficultyController.bombSpeed);
                            // Tilts the bomb about Z by the angle between its aim and straight
                            // down: positive for releases at x > 0, negative otherwise.
                            if (dropX > 0)
                            {
                                bomb.transform.Rotate(Vector3.Angle(new Vector3(0.0f, 0.0f, Scenario.ACTION_Z) - bomb.transform.position, new Vector3(0.0f, -1.0f, 0.0f)) * new Vector3(0.0f, 0.0f, 1.0f));
                            }
                            else
                            {
                                bomb.transform.Rotate(-Vector3.Angle(new Vector3(0.0f, 0.0f, Scenario.ACTION_Z) - bomb.transform.position, new Vector3(0.0f, -1.0f, 0.0f)) * new Vector3(0.0f, 0.0f, 1.0f));
                            }
                        }
                    }
                    if (directionX < 0)
                    {
                        if (this.transform.position.x < dropX)
                        {
                            bomb.transform.position = transform.position + new Vector3(0.0f, -15.0f, 0.0f);
                            hasDropped = true;
                            bombController = bomb.GetComponent<BombController>();
                            bombController.launch();
                            bomb.localScale = BOMB_DROPPED_SCALE;
                            bomb.rigidbody.velocity = Vector3.zero;
                            bomb.rigidbody.AddForce((new Vector3(0.0f, 0.0f, Scenario.ACTION_Z) - bomb.transform.position) * DifficultyController.bombSpeed);
                            if (dropX > 0)
                            {
                                bomb.transform.Rotate(Vector3.Angle(new Vector3(0.0f, 0.0f, Scenario.ACTION_Z) - bomb.transform.position, new Vector3(0.0f, -1.0f, 0.0f)) * new Vector3(0.0f, 0.0f, 1.0f));
                            }
                            else
                            {
                                bomb.transform.Rotate(-Vector3.Angle(new Vector3(0.0f, 0.0f, Scenario.ACTION_Z) - bomb.transform.position, new Vector3(0.0f, -1.0f, 0.0f)) * new Vector3(0.0f, 0.0f, 1.0f));
                            }
                        }
                    }
                }
            }
        } 
        else
        {
            // Debris stays for EXPLOSION_TIME after the hit; e.g. a hit at 12.0 s is destroyed on
            // the first frame after 12.8 s.
            if ((!forever) && (Time.time> hitTime + EXPLOSION_TIME))
            {
                Destroy(gameObject);
            }
            // An unreleased bomb goes at once, without waiting for the delay.
            if ((!hasDropped) && (bomb))
            {
                Destroy(bomb.gameObject);
            }
        }
        
	}

    void OnTriggerEnter(Collider other)
    {
        // Missiles are matched by the name Unity gives a clone; isHit makes each bomber score and
        // explode only once.
        if ((other.name == "Missile(Clone)") && (!isHit))
        {
            isHit = true;
            hitTime = Time.time;
            // The order matters: decon gives the Blowable parts dynamic rigidbodies before explode
            // pushes them.
            decon();
            renderGeo(transform);
            explode(other);
            Score.bomberDestroyed(transform);
            GameSound.playBomberDestroyed(this.GetComponent<AudioSource>());
            Destroy(other.gameObject);
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }

    void explode(Collider other)
    {
        // The blast centre is the missile's position, not the bomber's.
        explosionCenter = other.transform.position;
        colliders = Physics.OverlapSphere(explosionCenter, explosionRadius);
        addExplosionForces(transform);
    }

    /// <summary>
    /// Walks all descendants depth-first and pushes every one that has a Rigidbody, including those
    /// enableBodies has just added.
    /// </summary>
    void addExplosionForces(Transform trans)
    {
        foreach (Transform child in trans)
        {
            if (child)
            {
                addExplosionForces(child);
                if (child.rigidbody)
                {
                    child.rigidbody.AddExplosionForce(explosionPower, explosionCenter, explosionRadius, upwardsDistance);
                }
            }
        }
    }

    /// <summary>
    /// Removing the root collider and rigidbody stops the bomber moving or triggering as one piece,
    /// leaving its parts to fall apart.
    /// </summary>
    void decon()
    {
        collider.isTrigger = false;
        Destroy(GetComponent<Collider>());
        Destroy(GetComponent<Rigidbody>());
        enableBodies(transform);
    }

    /// <summary>
    /// Only Blowable parts become debris. An existing Rigidbody is switched to dynamic with
    /// gravity; otherwise one is added. rigid is a scratch field reused for each child.
    /// </summary>
    void enableBodies(Transform trans)
    {
        foreach (Transform child in trans)
        {
            enableBodies(child);
            if (child.gameObject.tag == "Blowable")
            {
                rigid = child.GetComponent<Rigidbody>();
                if (rigid)
                {
                    rigid.useGravity = true;
                    rigid.isKinematic = false;
                }
                else
                {
                    child.gameObject.AddComponent("Rigidbody");
                    if (EXPLOSION_PHYSICS)
                    {
                        child.gameObject.AddComponent("BoxCollider");
                    }
                    child.rigidbody.useGravity = true;
                    child.rigidbody.isKinematic = false;
                }
            }
        }
    }

    void setInnerKinematic(Transform trans)
    {
        foreach (Transform child in trans)
        {
            setInnerKinematic(child);
            body = child.GetComponent<Rigidbody>();
            if (body)
            {
                body.isKinematic = true;
            }
        }
    }

    /// <summary>
    /// Applied to the carried bomb's descendants only, never the root. body and col are scratch
    /// fields reused for each child.
    /// </summary>
    void removeRigidBodiesAndColliders(Transform trans)
    {
        foreach (Transform child in trans)
        {
            removeRigidBodiesAndColliders(child);
            body = child.GetComponent<Rigidbody>();
            if (body)
            {
                Destroy(body);
            }

            col = child.GetComponent<Collider>();
            if (col)
            {
                Destroy(col);
            }
        }
    }
}
