/*
 * Drives one paratrooper from spawn to removal as an integer state machine that Update steps once
 * per frame. jump starts the descent, the opened chute floats at a fixed speed, and land either
 * eases the soldier to the ground or turns a chuteless fall into a crash. Missile triggers break
 * the body or the parachute into physics pieces. Landed soldiers idle and dance until attackCannon
 * sends them to turn, run to a spot beside the object named "canhao", face it and fire; a soldier
 * flagged by setMaster then destroys it and ends the round through Score. With
 * Config.OPTIMIZE_GRAPHICS, child renderers are switched by tag.
 */
using UnityEngine;

public class SoldierController : MonoBehaviour {
    /// <summary>
    /// Height the soldier is eased down to when landing; x and z keep the values they had when land
    /// was called.
    /// </summary>
    private const float SOLDIER_Y_OFFSET = 2f;

    /// <summary>
    /// Values for the state field, read each frame by behaviorState; several of them are waiting
    /// states that only an outside call leaves.
    /// </summary>
    private const int PREPARED_TO_JUMP = 0;
    private const int JUMP = 1;
    private const int OPENING = 2;
    private const int FLOATING = 3;
    private const int LANDING = 4;
    private const int LANDED = 5;
    private const int EXPLODING = 6;
    private const int FALLING_TO_DEATH = 7;
    private const int CRASH_LANDING = 8;

    /// <summary>
    /// Cannon attack states, entered in this order starting from attackCannon; isAttackingCannon
    /// treats all four as one.
    /// </summary>
    private const int ROTATING_BEFORE_RUNNING_TO_CANNON = 9;
    private const int RUNNING_TO_CANNON = 10;
    private const int ROTATING_TO_CANNON = 11;
    private const int FIRING_AT_CANNON = 12;
    private const int START_DANCING = 13;
    private const int DANCING = 14;
    private const int IDLE = 15;
    private const int VICTORY = 16;

    private const float FIRING_DURATION = 3f;

    private const float LANDING_TIME = 0.375f;

    /// <summary>
    /// Set by jump; OnTriggerEnter ignores missiles until it is true, so a soldier that hasn't
    /// jumped can't be hit.
    /// </summary>
    public bool hasJumped = false;
    public bool isHit = false;
    public bool lostParachute = false;

    /// <summary>
    /// Large start values keep the elapsed-time checks in Update negative until blowParatrooper or
    /// blowParachute store the real time.
    /// </summary>
    private float hitTime = 1E+10f;
    private float lostParachuteTime = 1E+07f;

    private float EXPLOSION_TIME = 0.9f;

    private Vector3 explosionCenter;

    private float explosionRadius = 10f;
    private float explosionPower = 3750;
    private float upwardsDistance = 5f;
    private int state = PREPARED_TO_JUMP;
    /// <summary>
    /// Set through setMaster; only a master soldier plays the attack sound and destroys the cannon,
    /// others just animate.
    /// </summary>
    private bool isMaster = false;

    /// <summary>
    /// Running moves at 25 units per second and turning at 520 degrees per second; each becomes a
    /// duration by dividing a distance or an angle by it.
    /// </summary>
    private float runningSpeed = 25f;
    private float rotateSpeed = 520f;
    private Vector3 attackPosition = Vector3.zero;
    private Quaternion tRotation = new Quaternion();
    private Quaternion rotateFrom = new Quaternion();
    private float runningTime = 0;
    private float rotateTime = 0;

    /// <summary>
    /// Time spent so far in the current run, turn and fire phase, each compared against that
    /// phase's duration.
    /// </summary>
    private float runningCounter = 0;
    private float rotateCounter = 0;
    private float fireCounter = 0;

    /// <summary>
    /// A landed soldier idles this many seconds before dancing, then plays the chosen dance five
    /// times before idling again.
    /// </summary>
    private float MAX_IDLE_TIME = 5f;
    private int MAX_DANCE_LOOPS = 5;

    private float idleingCounter = 0;
    private int danceLoopCounter = 0;
    private string currentDance;

    private Vector3 runningFrom = Vector3.zero;

    /// <summary>
    /// Start point, end point and start time of the landing ease, filled in by land and read by
    /// landStep.
    /// </summary>
    private Vector3 landingTriggerPosition;
    private Vector3 landingFinalPosition;
    public bool isLanding = false;
    public bool hasLanded = false;
    public float landingTriggerTime;

    /// <summary>
    /// Timer and flag that make the squash sound play once, 0.266 s after a crash landing begins.
    /// </summary>
    private float crashLandingCounter;
    private bool playedCrashLanding;

    private Vector3 velAtJump;

    private Vector3 p = new Vector3();
    private float fraction;

    private MissileController mscript;

    private Rigidbody rigid;

    /// <summary>
    /// True from the first turn through firing; false before attackCannon and again once the
    /// soldier reaches VICTORY.
    /// </summary>
    public bool isAttackingCannon() {
        return (state == ROTATING_BEFORE_RUNNING_TO_CANNON
            || state == RUNNING_TO_CANNON
            || state == ROTATING_TO_CANNON
            || state == FIRING_AT_CANNON);
    }

    /// <summary>
    /// Starts on the idle clip and, with OPTIMIZE_GRAPHICS, hides the real geometry until the
    /// soldier jumps or attacks.
    /// </summary>
    void Start() {
        animation.Play("idle", PlayMode.StopAll);
        if (Config.OPTIMIZE_GRAPHICS) {
            dontRenderGeo();
        }
    }

    private void dontRenderGeo() {
        disableRenderer(transform);
    }

    /// <summary>
    /// Walks the whole child hierarchy depth first: renderers on children tagged "Fake" are turned
    /// on and every other renderer is turned off, so only the Fake parts stay visible.
    /// </summary>
    private void disableRenderer(Transform t) {
        foreach (Transform child in t) {
            if (child.gameObject.tag != "Fake") {
                disableRenderer(child);
                if (child.renderer) {
                    child.renderer.enabled = false;
                }
            } else {
                disableRenderer(child);
                if (child.renderer) {
                    child.renderer.enabled = true;
                }
                
            }
        }
    }

    /// <summary>
    /// Undoes dontRenderGeo for the parts that matter once the soldier moves: Blowable and
    /// Parachute renderers are switched on and Fake ones off, while children with any other tag
    /// keep their current state.
    /// </summary>
    private void renderGeo(Transform t) {
        foreach (Transform child in t) {
            renderGeo(child);
            if (child.gameObject.tag == "Blowable") {
                if (child.renderer) {
                    child.renderer.enabled = true;
                }
            }
            if (child.gameObject.tag == "Parachute") {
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

    /// <summary>
    /// Advances the state machine first, then removes the soldier if it leaves the x range between
    /// the generators, drops below y = -20 while intact, or its break-up timer has run out.
    /// </summary>
    void Update() {

        behaviorState();

        if (this.transform.position.x > Scenario.RIGHT_GENERATOR_X
            || this.transform.position.x < Scenario.LEFT_GENERATOR_X) {
            Destroy(this.gameObject);
        }

        // The depth limit applies only to an intact soldier; broken ones are removed by the timers
        // below instead.
        if (!(this.isHit) && !(this.lostParachute)) {
            if (transform.position.y < -20) {
                Destroy(this.gameObject);
            }
        }
        // Body pieces are removed 0.9 s after the hit.
        if (this.isHit) {
            if (Time.time - this.hitTime > EXPLOSION_TIME) {
                Destroy(this.gameObject);
            }
        }
        // A soldier that lost its parachute is removed 1.9 × 0.9 = 1.71 s later, whether or not it
        // has crashed by then.
        if (this.lostParachute) {
            if (Time.time - this.lostParachuteTime > 1.9f * EXPLOSION_TIME) {
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// One step of the state machine; each case either waits for a clip or timer to finish or does
    /// nothing until jump, land, attackCannon or a missile hit changes state.
    /// </summary>
    private void behaviorState() {
        switch (state) {
            case PREPARED_TO_JUMP:
                break;
            // JUMP lasts a single frame: it starts the opening clip and sound and moves straight
            // on.
            case JUMP:
                state = OPENING;
                animation.Play("open", PlayMode.StopAll);
                GameSound.playOpenParachute(GetComponent<AudioSource>());
                break;
            case OPENING:
                // When the open clip ends, gravity is switched off and velocity fixed at x = 0, y
                // = DifficultyController.parachuteSpeed with z kept, so the soldier drifts at a
                // steady rate until land is called.
                if (!animation.isPlaying) {
                    state = FLOATING;
                    transform.rigidbody.useGravity = false;
                    Vector3 v = rigidbody.velocity;
                    v.x = 0;
                    v.y = DifficultyController.parachuteSpeed;
                    transform.rigidbody.velocity = v;
                    animation.Play("floating", PlayMode.StopAll);
                }
                break;
            case FLOATING:
                break;
            case LANDING:
                landStep();
                break;
            case LANDED:
                // Idle time builds up here; after MAX_IDLE_TIME seconds one of two dances is
                // picked with even odds and the counter restarts.
                idleingCounter += Time.deltaTime;
                if (idleingCounter > MAX_IDLE_TIME) {
                    idleingCounter = 0;
                    state = DANCING;
                    if (Random.value > 0.5) {
                        currentDance = "dance1";
                    } else {
                        currentDance = "dance2";
                    }
                }
                break;
            case DANCING:
                // Each time the clip stops the loop count rises and the dance replays at triple
                // speed; the sixth stop returns to LANDED with the count cleared, so the dance
                // plays five times.
                if (!animation.isPlaying) {
                    danceLoopCounter++;
                    if (danceLoopCounter > MAX_DANCE_LOOPS) {
                        state = LANDED;
                        danceLoopCounter = 0;
                    } else {
                        animation[currentDance].speed = 3f;
                        animation.Play(currentDance, PlayMode.StopAll);
                    }
                }
                break;
            case EXPLODING:
                break;
            case FALLING_TO_DEATH:
                break;
            case CRASH_LANDING:
                // The flag keeps the sound from repeating on every frame after the 0.266 s mark.
                crashLandingCounter += Time.deltaTime;
                if (!playedCrashLanding && crashLandingCounter > 0.266f) {
                    GameSound.playParatrooperSquashed(GetComponent<AudioSource>());
                    playedCrashLanding = true;
                }
                break;
            case ROTATING_BEFORE_RUNNING_TO_CANNON:
                // Quaternion.Lerp clamps its fraction, so the frame that overshoots rotateTime
                // lands exactly on tRotation; with rotateTime 0 the fraction is infinite and
                // likewise clamps to the target.
                rotateCounter += Time.deltaTime;
                this.transform.rotation = Quaternion.Lerp(this.rotateFrom, this.tRotation, rotateCounter / rotateTime);
                if (rotateCounter >= rotateTime) {
                    // Run time is distance over runningSpeed, e.g. 50 units at 25 per second gives
                    // 2 s; startWalking plays once and the walk loop below takes over when it
                    // ends.
                    runningCounter = 0;
                    runningFrom = transform.position;
                    runningTime = Vector3.Distance(attackPosition, runningFrom) / runningSpeed;
                    animation.wrapMode = WrapMode.Once;
                    animation.Play("startWalking", PlayMode.StopAll);
                    state = RUNNING_TO_CANNON;
                }
                break;
            case RUNNING_TO_CANNON:
                runningCounter += Time.deltaTime;
                // Vector3.Lerp also clamps, and the position is snapped to attackPosition on
                // arrival so no gap is left.
                this.transform.position = Vector3.Lerp(this.runningFrom, this.attackPosition, runningCounter / runningTime);
                if (runningCounter >= runningTime) {
                    this.transform.position = attackPosition;
                    animation.Stop();
                    animation.wrapMode = WrapMode.Once;
                    animation.Play("stopWalking", PlayMode.StopAll);

                    // On arrival the angle between the soldier's facing and the cannon is measured
                    // and a target yaw is picked from which side of the cannon it stands on in x
                    // and z; the turn takes that angle over rotateSpeed, e.g. 104 degrees takes
                    // 0.2 s.
                    GameObject canhao = GameObject.Find("canhao");

                    Vector3 t = canhao.transform.position;
                    float angle = Vector3.Angle(t - this.transform.position, this.transform.forward);

                    if (this.transform.position.x < canhao.transform.position.x) {
                        if (this.transform.position.z < canhao.transform.position.z) {
                            tRotation = Quaternion.Euler(0, angle, 0);
                        } else {
                            tRotation = Quaternion.Euler(0, angle - 90 - 90 - 90, 0);
                        }
                    } else {
                        if (this.transform.position.z < canhao.transform.position.z) {
                            tRotation = Quaternion.Euler(0, angle - 90, 0);
                        } else {
                            tRotation = Quaternion.Euler(0, angle - 90 - 90 + 45, 0);
                        }
                    }

                    rotateTime = angle / rotateSpeed;
                    rotateFrom = this.transform.rotation;

                    rotateCounter = 0;
                    state = ROTATING_TO_CANNON;
                }
                // Loops walk at five times speed whenever nothing is playing, which first happens
                // when startWalking ends; on the arrival frame stopWalking has just started, so
                // this does not replace it.
                if (!animation.isPlaying) {
                    animation["walk"].speed = 5f;
                    animation.wrapMode = WrapMode.Loop;
                    animation.Play("walk", PlayMode.StopAll);
                }
                break;
            case ROTATING_TO_CANNON:
                rotateCounter += Time.deltaTime;
                this.transform.rotation = Quaternion.Lerp(this.rotateFrom, this.tRotation, rotateCounter / rotateTime);
                // When the turn finishes the rotation is snapped, aim is queued to follow the
                // stopWalking clip, and only the master plays the attack sound.
                if (rotateCounter >= rotateTime) {
                    transform.rotation = tRotation;
                    animation.wrapMode = WrapMode.Once;
                    animation.PlayQueued("aim", QueueMode.CompleteOthers);
                    if (isMaster) {
                        GameSound.playAttackCannon(GetComponent<AudioSource>());
                    }
                    state = FIRING_AT_CANNON;
                }
                break;
            case FIRING_AT_CANNON:
                // After FIRING_DURATION (3 s) the master destroys the cannon, calls
                // Score.explodeEverything and shows the score overlay, and each attacker enters
                // VICTORY; until then the fire clip restarts whenever it ends.
                fireCounter += Time.deltaTime;
                if (fireCounter >= FIRING_DURATION) {
                    if (isMaster) {
                        GameObject canhao = GameObject.Find("canhao");
                        CannonExploder cke = canhao.GetComponent<CannonExploder>();
                        cke.destroyCannon();
                        Score.explodeEverything();
                        Score.showScoreOverlay();
                    }
                    state = VICTORY;
                }
                if (!animation.isPlaying) {
                    animation.Play("fire", PlayMode.StopAll);
                }
                break;
            case VICTORY:
                break;
        }
    }

    /// <summary>
    /// Vertical speed becomes DifficultyController.jumpSpeed and x speed is zeroed while z is kept;
    /// hasJumped makes the soldier hittable and the JUMP state opens the parachute on the next
    /// Update.
    /// </summary>
    public void jump() {
        hasJumped = true;
        velAtJump = rigidbody.velocity;
        velAtJump.x = 0;
        velAtJump.y = DifficultyController.jumpSpeed;
        rigidbody.velocity = velAtJump;
        if (Config.OPTIMIZE_GRAPHICS) {
            renderGeo(transform);
        }
        state = JUMP;
    }

    public void setScale(Vector3 scale) {
        transform.localScale = scale;
    }

    /// <summary>
    /// A soldier with no parachute breaks apart with pieces that keep the body's falling speed and
    /// get colliders; an intact soldier starts the 0.375 s landing ease, only once, since isLanding
    /// blocks repeats and a hit soldier is skipped.
    /// </summary>
    public void land() {
        this.transform.rigidbody.useGravity = false;
        if (lostParachute) {
            state = CRASH_LANDING;
            this.isLanding = true;
            this.landingTriggerTime = Time.time;
            landingTriggerPosition = transform.position;
            landingFinalPosition = transform.position;
            landingFinalPosition.y = SOLDIER_Y_OFFSET;
            animation.Stop();
            bool maintainSpeed = true;
            bool addColliders = true;
            decon(maintainSpeed, addColliders);
            if (this.rigidbody) {
                this.rigidbody.velocity = new Vector3(0, 0, 0);
            }
            playedCrashLanding = false;
        } else if (!this.isHit && !this.isLanding && !this.hasLanded) {
            state = LANDING;
            this.isLanding = true;
            this.landingTriggerTime = Time.time;
            landingTriggerPosition = transform.position;
            landingFinalPosition = transform.position;
            landingFinalPosition.y = SOLDIER_Y_OFFSET;
            animation.Play("land", PlayMode.StopAll);
            transform.rigidbody.velocity = new Vector3(0, 0, 0);
            GameSound.playLanded(GetComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Fraction is elapsed time over LANDING_TIME, e.g. 0.1875 s in gives 0.5, and Vector3.Slerp
    /// clamps values past 1 to the final position.
    /// </summary>
    public void landStep() {
        fraction = (Time.time - landingTriggerTime) / LANDING_TIME;
        this.transform.position = Vector3.Slerp(landingTriggerPosition, landingFinalPosition, fraction);
        // On completion the collider is removed, the soldier becomes LANDED, geometry is hidden
        // again when optimizing, and Score is given its transform.
        if (fraction >= 1) {
            Destroy(GetComponent<Collider>());
            state = LANDED;
            if (Config.OPTIMIZE_GRAPHICS) {
                dontRenderGeo();
            }
            Score.soldierLanded(this.transform);
        }
    }

    /// <summary>
    /// Each missile scores at most once through its hit flag. A missile more than 10 units above
    /// the soldier hits the parachute, e.g. missile y 35 against soldier y 20 gives 15; a lower one
    /// hits the body, and a body hit after the parachute was lost scores as a double kill.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if (other.name == "Missile(Clone)" && hasJumped) {
            mscript = MissileController.getInstance(other.gameObject);
            if (!mscript.hasHit()) {
                if (other.transform.position.y - this.transform.position.y > 10f) {
                    if (!this.lostParachute && !this.isHit) {
                        mscript.setHit(true);
                        blowParachute(other);
                        Score.parachuteHit(this.transform);
                        GameSound.playParachuteDestroyed(GetComponent<AudioSource>());
                    }
                } else if (!isHit) {
                    blowParatrooper(other);
                    if (!this.lostParachute) {
                        mscript.setHit(true);
                        Score.soldierKilled(this.transform);
                        GameSound.playParatrooperDestroyed(GetComponent<AudioSource>());
                    } else {
                        mscript.setHit(true);
                        Score.soldierWithoutParachuteKilled(this.transform);
                        GameSound.playDoubleKill(GetComponent<AudioSource>());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the parachute lost, which starts the 1.71 s removal timer in Update, frees and blasts
    /// only the parachute parts, then removes the missile.
    /// </summary>
    private void blowParachute(Collider other) {
        this.lostParachute = true;
        this.lostParachuteTime = Time.time;
        state = FALLING_TO_DEATH;
        animation.Stop();
        deconParachute();
        explodeParachute(other);
        Destroy(other.gameObject);
    }

    /// <summary>
    /// Marks the soldier hit for the 0.9 s removal timer, breaks every part off with no inherited
    /// speed and no new colliders, blasts them all, then removes the missile.
    /// </summary>
    private void blowParatrooper(Collider other) {
        this.isHit = true;
        this.hitTime = Time.time;
        state = EXPLODING;
        animation.Stop();
        bool maintainSpeed = false;
        bool addColliders = false;
        decon(maintainSpeed, addColliders);
        explode(other);
        Destroy(other.gameObject);
    }

    public void explodeParachute(Collider other) {
        explosionCenter = other.transform.position;
        addExplosionForces(transform, explosionPower, explosionCenter, explosionRadius, upwardsDistance, "Parachute");
    }

    public void explode(Collider other) {
        explosionCenter = other.transform.position;
        addExplosionForces(transform, explosionPower, explosionCenter, explosionRadius, upwardsDistance, null);
    }

    /// <summary>
    /// Recurses through all descendants depth first, applying AddExplosionForce to each one that
    /// has a Rigidbody and, when tagFilter is set, carries that tag. In the unfiltered blast,
    /// parachute parts use a centre halfway between blast and part, e.g. blast at y 30 and part at
    /// y 40 gives y 35.
    /// </summary>
    private void addExplosionForces(Transform trans, float power, Vector3 ctr, float rds, float upwardsDst, string tagFilter) {
        foreach (Transform child in trans) {
            if (child) {
                addExplosionForces(child, power, ctr, rds, upwardsDst, tagFilter);
                if (tagFilter == null || (tagFilter != null && child.gameObject.tag == tagFilter)) {
                    if (child.rigidbody) {
                        if (tagFilter == null && child.gameObject.tag == "Parachute") {
                            child.rigidbody.AddExplosionForce(power, ((ctr + child.transform.position) * 0.5f), rds, upwardsDst);
                        } else {
                            child.rigidbody.AddExplosionForce(power, ctr, rds, upwardsDst);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns tagged child parts into free rigidbodies, optionally starting at the main body's
    /// velocity, then removes the soldier's own collider and Rigidbody.
    /// </summary>
    private void decon(bool maintainSpeed, bool addColliders) {
        if (maintainSpeed && rigidbody) {
            Vector3 speedOfMainBody = rigidbody.velocity;
            deconAllParts(transform, speedOfMainBody, addColliders);
        } else {
            deconAllParts(transform, new Vector3(0, 0, 0), addColliders);
        }
        collider.isTrigger = false;
        Destroy(GetComponent<Collider>());
        Destroy(GetComponent<Rigidbody>());
    }

    /// <summary>
    /// Gravity returns to the main body and its vertical speed is set to -30 before the
    /// Parachute-tagged parts are freed.
    /// </summary>
    private void deconParachute() {
        if (rigidbody) {
            rigidbody.useGravity = true;
            Vector3 v = rigidbody.velocity;
            v.y = -30;
            rigidbody.velocity = v;
        }
        deconParachuteParts(transform);
    }

    /// <summary>
    /// An existing Rigidbody on a Parachute part is made dynamic with gravity; otherwise a
    /// Rigidbody and a BoxCollider are added.
    /// </summary>
    private void deconParachuteParts(Transform trans) {
        foreach (Transform child in trans) {
            deconParachuteParts(child);
            if (child.gameObject.tag == "Parachute") {
                rigid = child.GetComponent<Rigidbody>();
                if (rigid) {
                    rigid.useGravity = true;
                    rigid.isKinematic = false;
                } else {
                    child.gameObject.AddComponent("Rigidbody");
                    child.gameObject.AddComponent("BoxCollider");
                    child.rigidbody.useGravity = true;
                    child.rigidbody.isKinematic = false;
                }
            }
        }
    }

    private void deconBlowableParts(Transform trans) {
        foreach (Transform child in trans) {
            deconBlowableParts(child);
            if (child.gameObject.tag == "Blowable") {
                rigid = child.GetComponent<Rigidbody>();
                if (rigid) {
                    rigid.useGravity = true;
                    rigid.isKinematic = false;
                } else {
                    child.gameObject.AddComponent("Rigidbody");
                    child.gameObject.AddComponent("BoxCollider");
                    child.rigidbody.useGravity = true;
                    child.rigidbody.isKinematic = false;
                }
            }
        }
    }

    /// <summary>
    /// Frees every Blowable and Parachute descendant. Only newly added Blowable bodies start at
    /// speedOfMainBody; new Parachute bodies start at rest and parts that already had a Rigidbody
    /// keep their velocity. BoxColliders are added only when addColliders is true.
    /// </summary>
    private void deconAllParts(Transform trans, Vector3 speedOfMainBody, bool addColliders) {
        foreach (Transform child in trans) {
            deconAllParts(child, speedOfMainBody, addColliders);
            if (child.gameObject.tag == "Blowable") {
                rigid = child.GetComponent<Rigidbody>();
                if (rigid) {
                    rigid.useGravity = true;
                    rigid.isKinematic = false;
                } else {
                    child.gameObject.AddComponent("Rigidbody");
                    if (addColliders) {
                        child.gameObject.AddComponent("BoxCollider");
                    }
                    child.rigidbody.useGravity = true;
                    child.rigidbody.isKinematic = false;
                    child.rigidbody.velocity = speedOfMainBody;
                }
            }
            if (child.gameObject.tag == "Parachute") {
                rigid = child.GetComponent<Rigidbody>();
                if (rigid) {
                    rigid.useGravity = true;
                    rigid.isKinematic = false;
                } else {
                    child.gameObject.AddComponent("Rigidbody");
                    if (addColliders) {
                        child.gameObject.AddComponent("BoxCollider");
                    }
                    child.rigidbody.useGravity = true;
                    child.rigidbody.isKinematic = false;
                }
            }
        }
    }

    /// <summary>
    /// Target is the cannon position offset by dx and dz. The first turn takes the angle to it over
    /// rotateSpeed, e.g. 130 degrees takes 0.25 s, and the yaw depends on whether the soldier
    /// stands right of x = 0 and, if not, on the sign of dz. Hidden geometry is shown again when
    /// optimizing.
    /// </summary>
    public void attackCannon(float dx, float dz) {
        GameObject canhao = GameObject.Find("canhao");
        Vector3 pos = canhao.transform.position;
        pos.x += dx;
        pos.z += dz;
        attackPosition = pos;

        Vector3 diff = attackPosition - this.transform.position;
        float angle = Vector3.Angle(diff, this.transform.forward);
        rotateTime = angle / rotateSpeed;
        rotateFrom = this.transform.rotation;
        if (this.transform.position.x > 0) {
            tRotation = Quaternion.Euler(0, angle - 180, 0);
        } else {
            if (dz > 0) {
                tRotation = Quaternion.Euler(0, angle - 90, 0);
            } else {
                tRotation = Quaternion.Euler(0, angle + 90, 0);
            }
        }

        state = ROTATING_BEFORE_RUNNING_TO_CANNON;
        rotateCounter = 0;

        if (Config.OPTIMIZE_GRAPHICS) {
            renderGeo(transform);
        }
    }

    public void setMaster() {
        isMaster = true;
    }
}
