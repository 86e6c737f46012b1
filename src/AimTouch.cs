/*
 * Turns touch, keyboard and mouse input into one aim angle, kept in the static ANGLE and clamped
 * to MIN_ANGLE..MAX_ANGLE, which other scripts read each frame. Update runs one path per platform:
 * on phones it runs an on-screen joystick strip plus the Horizontal axis, and on desktop it aims
 * at the mouse pointer relative to the cannon's screen point and hides the touch controls. A
 * second path handles queued shots: targetANGLE, pendingShot and queuedTANGLES are static, so
 * detectFireAimedByTouch fills them, rotateCannonWithPendingShot eases ANGLE toward the target,
 * shouldFire reports arrival and didFire pops the next queued angle.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AimTouch : MonoBehaviour
{
	public Ray ray;
	public Vector3 touchPoint;
    public static float ANGLE = 0f;
    public static float AIM_X = 0;
    public static bool INCREMENTAL_CONTROL = false;
    
    /// <summary>
    /// Static fields are set before instance initializers run, so this is 12 * 66 = 792 degrees per
    /// second at full input.
    /// </summary>
    public float incSpeed = 12 * MAX_ANGLE;
    
	public GUITexture guiTxt;
    public bool on = false;
    public GUITexture joyOff;
    public GUITexture joyOffReal;
    public GUITexture joyOn;
    public GUITexture joyStick;
    public GUITexture fire;
    public GUITexture fireOn;
    public GameObject stickObj;
    public float joyCenterXFraction;
    public float joyCenterYFraction;
    public bool isScrolling = false;
	
    public GameObject cannon;
    public Vector3 cannonCenter;
    
    public  float scrollSensitivity;
    public  bool mobileVersion = false;
    public  bool isTouched = false;
    /// <summary>
    /// aimX1 and aimX2 are static and are rewritten by detectAimByTouch and detectAimByPointer.
    /// setStickPosition reads whatever values they hold, so any instance that aims sets the stick
    /// bounds.
    /// </summary>
    public  static float aimX1 = - 35.00f;
    public  static float aimX2 = - 17.50f;
    public  static float aimY1 = 5.00f;
    public  static float aimY2 = 25.00f;
    public  float angleTmp;
    public  float xbound1;
    public  float xbound2;
    public  float offsetHelp;
    public  int lastAimX = 0;
    public  int lastAimXTime = 0;
    public static int MAX_ANGLE = 66;
    public static int MIN_ANGLE = - 66;
    public static bool pendingShot = false;
    public static UnityScript.Lang.Array queuedTANGLES = new UnityScript.Lang.Array();
    public static float targetANGLE = 0;
    public static float initialANGLE = 0.00f;
    /// <summary>
    /// The opposite end of the ±66 clamp applied to every computed angle.
    /// </summary>
    public static  object initSwipePoint;
    public float ptrXOffset;
    public float ptrYOffset;
    public  float joyAngle;
    public Vector3 pos;
    public virtual void Start()
    {
        guiTxt = (GUITexture) GetComponent(typeof(GUITexture));
        joyOff = guiTxt;
        GameObject joyAreaObj = GameObject.Find("JoyArea");
        joyOffReal = (GUITexture) joyAreaObj.GetComponent(typeof(GUITexture));
        GameObject joyPressedObj = GameObject.Find("JoyAreaPressed");
        joyOn = (GUITexture) joyPressedObj.GetComponent(typeof(GUITexture));
        GameObject joyStickGameObj = GameObject.Find("JoyStick");
        joyStick = (GUITexture) joyStickGameObj.GetComponent(typeof(GUITexture));
        joyCenterXFraction = joyStickGameObj.transform.position.x;
        joyCenterYFraction = joyStickGameObj.transform.position.y;
        stickObj = GameObject.Find("JoyStick");
        GameObject fireAreaObj = GameObject.Find("FireArea");
        fire = (GUITexture) fireAreaObj.GetComponent(typeof(GUITexture));
        GameObject firePressedObj = GameObject.Find("FireAreaPressed");
        fireOn = (GUITexture) firePressedObj.GetComponent(typeof(GUITexture));
        this.mobileVersion = ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android));
        cannon = GameObject.Find("canhao");
        // The aim origin for pointer-based angles, taken 5 world units above the cannon. It is
        // computed once here, so it will not follow a later camera or cannon move.
        cannonCenter = Camera.main.WorldToScreenPoint(cannon.transform.position + new Vector3(0, 5, 0));
        float screenW = Screen.width;
        float screenH = Screen.height;
        // A higher sensitivity widens the strip that maps to the full angle range. A 16:9 screen
        // (1.78) gets 0.94, and a 4:3 screen (1.33) gets 1.1.
        if ((screenW / screenH >= 1.55f))
        {
            this.scrollSensitivity = 0.94f;
        }
        else
        {
            this.scrollSensitivity = 1.1f;
        }
    }
    
    public virtual void Main()
    {
    }
    
    public virtual void OnMouseDown()
    {
        
    }
    
    public virtual void OnMouseUp()
    {
        
    }
    
    public virtual void OnMouseDrag()
    {
        
    }
    
    public virtual void setJoyOn()
    {
        // The guard swaps the two textures only on a real state change, so calling it every frame
        // is harmless.
        if ((!this.on))
        {
            this.joyOff.enabled = false;
            this.joyOn.enabled = true;
            this.on = true;
        }
    }
    
    public virtual void setJoyOff()
    {
        if (this.on)
        {
            this.joyOff.enabled = true;
            this.joyOn.enabled = false;
            this.on = false;
        }
    }
    
    public virtual void hideAllControlsIfNeeded()
    {
        if (this.joyOff.enabled){
            this.joyOff.enabled = false;
        }
        if (this.joyOffReal.enabled){
            this.joyOffReal.enabled = false;
        }
        if (this.joyOn.enabled){
            this.joyOn.enabled = false;
        }
        if (this.joyStick.enabled){
            this.joyStick.enabled = false;
        }
        if (this.fire.enabled){
            this.fire.enabled = false;
        }
        if (this.fireOn.enabled){
            this.fireOn.enabled = false;
        }
    }
    
    public virtual void Update()
    {
        // Aiming is frozen while the score screen shows or the game is paused.
        if ((Score.isShowingScore() || (Time.timeScale == 0))) return;
        if (this.mobileVersion)
        {
            this.detectAimByTouch();
        }
        else
        {
            this.detectAimByLooseMouse();
            this.hideAllControlsIfNeeded();
        }
    }
    
    public virtual void detectAimByTouch()
    {
        isTouched = false;
        for (int i = 0; i < Input.touchCount; i ++)
        {
            // The touch area is the control's full pixel width centred on its viewport x. Example:
            // Screen.width 1000, transform x 0.2 and width 200 give 100..300.
            xbound1 = Screen.width * transform.position.x - guiTxt.pixelInset.width * 0.5f;
            xbound2 = xbound1 + guiTxt.pixelInset.width;
            aimX1 = Screen.width * transform.position.x - guiTxt.pixelInset.width * 0.15f;
            aimX2 = aimX1 + guiTxt.pixelInset.width * 0.30f;
            // After the shift, aimX1 is the control's centre and aimX2 is 0.3 width to the right.
            // The touch x is shifted by the same offsetHelp below, so the strip's midpoint lines
            // up with the centre plus 0.15 width.
            offsetHelp = (aimX2 - aimX1) * 0.5f;
            aimX1 = (aimX1 + offsetHelp);
            aimX2 = (aimX2 + offsetHelp);
            
            // A touch qualifies only when it lies inside the area horizontally and is less than
            // half a screen height above the control's anchor.
            if ((Input.GetTouch(i).position.x > xbound1 && (Input.GetTouch(i).position.x < xbound2 && (Input.GetTouch(i).position.y - Screen.height * transform.position.y < (Screen.height * 0.5)))))
            {
                // Began touches do not steer. The frame a finger lands only lights the joystick.
                if (!Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                {
                    if (INCREMENTAL_CONTROL)
                    {
                        // Only the sign matters. A touch left of the control's centre gives a
                        // positive joyAngle, so ANGLE rises at incSpeed per second, and a touch to
                        // the right lowers it.
                        joyAngle = - (MIN_ANGLE + ((MAX_ANGLE - MIN_ANGLE) * ((Input.GetTouch(i).position.x + offsetHelp) - aimX1) / (aimX2 - aimX1)));
                        ANGLE = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (ANGLE + (Mathf.Sign(joyAngle) * incSpeed * Time.deltaTime))));
                    }
                    else
                    {
                        // This reduces to −132·(x − centre)/(0.3·width·scrollSensitivity), cut to
                        // an int and then clamped. Example: width 200 and sensitivity 1.1 give a
                        // 66 px span, so a touch 33 px right of centre aims at −66 and a touch on
                        // centre aims at 0.
                        angleTmp = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, ((int) (- (MIN_ANGLE + ((MAX_ANGLE - MIN_ANGLE) * (0.5f + ((Input.GetTouch(i).position.x + offsetHelp) - (aimX1 + aimX2) * 0.5f) / ((aimX2 - aimX1) * scrollSensitivity))))))));
                        // The Lerp eases ANGLE toward the finger's angle at 10 × deltaTime per
                        // frame instead of jumping.
                        ANGLE = Mathf.Lerp(ANGLE, angleTmp, 10 * Time.deltaTime);
                    }
                    
                    lastAimX = (int)(Input.GetTouch(i).position.x);
                    lastAimXTime = (int)Time.time;
                    // The stick is drawn at the same shifted x used in the angle math, so it
                    // matches the bounds computed above.
                    this.setStickPosition(Input.GetTouch(i).position.x + offsetHelp, Input.GetTouch(i).position.y);
                    
                    this.setJoyOn();
                    isTouched = true;
                }
                if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                {
                    this.setJoyOn();
                }
                else if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
                {
                    this.setJoyOff();
                    this.resetStick();
                }
            }
            // This check runs after every touch. With no steering touch so far, the joystick is
            // released and the stick is centred.
            if (((!isTouched) && on))
            {
                this.setJoyOff();
                this.resetStick();
            }
        }
        
        if ((Mathf.Abs(Input.GetAxis("Horizontal")) > 0))
        {
            // A full axis moves 0.2 × 792 ≈ 158 degrees per second. A positive axis lowers ANGLE.
            ANGLE = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (ANGLE + (- (Input.GetAxis("Horizontal")) * 0.2f * incSpeed * Time.deltaTime))));
            this.setJoyOn();
            isScrolling = true;
        }
        else
        {
            if (!(Mathf.Abs(Input.GetAxis("Horizontal")) > 0))
            {
                isScrolling = false;
            }
            // Without an axis input or a steering touch, the joystick returns to rest.
            if ((!this.isTouched))
            {
                this.setJoyOff();
                this.resetStick();
            }
        }
    }
    
    public static void didFire()
    {
        if ((queuedTANGLES.length > 0))
        {
            // Called after a shot. It takes the oldest queued angle as the new target and keeps
            // the current angle as the start.
            targetANGLE = ((float) (queuedTANGLES[0]));
            initialANGLE = ANGLE;
            queuedTANGLES.RemoveAt(0);
            
            pendingShot = true;
        }
        else
        {
            pendingShot = false;
        }
    }
    
    public static bool shouldFire()
    {
        bool result = pendingShot;
        if (result)
        {
            // Exact float equality is reachable because rotateCannonWithPendingShot snaps ANGLE
            // onto targetANGLE.
            result = (ANGLE == targetANGLE);
        }
        return result;
    }
    
    public virtual void rotateCannonWithPendingShot()
    {
        ANGLE = Mathf.Lerp(ANGLE, targetANGLE, 9.2f * Time.deltaTime);
        // Lerp alone would only approach the target. Snapping within 6 degrees makes ANGLE equal
        // targetANGLE, which shouldFire requires.
        if ((Mathf.Abs((ANGLE - targetANGLE)) < 6))
        {
            ANGLE = targetANGLE;
        }
    }
    
    public virtual void detectFireAimedByTouch()
    {
        for (int i = 0; i < Input.touchCount; i ++)
        {
            if (!(Input.GetTouch(i).phase.Equals(TouchPhase.Began) || (Input.GetTouch(i).phase.Equals(TouchPhase.Moved) || Input.GetTouch(i).phase.Equals(TouchPhase.Ended))))
            {
                continue;
            }
            // Touches in the top quarter of the screen, outside its middle half, are ignored.
            if (((Input.GetTouch(i).position.x < (Screen.width * 0.25f) || !(Input.GetTouch(i).position.x <= (Screen.width * 0.75f))) && (Input.GetTouch(i).position.y > (Screen.height * 0.75f))))
            {
                continue;
            }
            ptrXOffset = Input.GetTouch(i).position.x - cannonCenter.x;
            ptrYOffset = Input.GetTouch(i).position.y - cannonCenter.y;
            if ((!pendingShot))
            {
                if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                {
                    initialANGLE = ANGLE;
                }
                // Atan2(dx, dy) measures the angle from straight up, negated so right of the
                // cannon is negative. A touch straight above gives 0, and one level to the right
                // gives −90, clamped to −66.
                targetANGLE = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (- (Mathf.Atan2(ptrXOffset, ptrYOffset)) * Mathf.Rad2Deg)));
                if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
                {
                    // While no shot is pending, lifting the finger commits the shot. Lifts during
                    // a pending shot queue further angles instead.
                    pendingShot = true;
                }
            }
            else
            {
                if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
                {
                    queuedTANGLES.Push(Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (- (Mathf.Atan2(ptrXOffset, ptrYOffset)) * Mathf.Rad2Deg))));
                }
            }
        }
    }
    
    public virtual void detectAimByLooseMouse()
    {
        if ((Input.mousePosition != null))
        {
            ptrXOffset = Input.mousePosition.x - cannonCenter.x;
            ptrYOffset = Input.mousePosition.y - cannonCenter.y;
            // The same pointer-to-angle formula as detectFireAimedByTouch, applied directly to
            // ANGLE each frame.
            ANGLE = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (- (Mathf.Atan2(ptrXOffset, ptrYOffset)) * Mathf.Rad2Deg)));
    	}
    }
    
    public virtual void detectAimByPointer()
    {
        if ((Input.mousePosition != null))
        {
            aimX1 = Screen.width * transform.position.x - guiTxt.pixelInset.width * 0.2f;
            // The strip is centred on the control and spans 0.4 of its width. The angle runs
            // linearly from +66 at the left edge to −66 at the right, with 0 at the centre.
            aimX2 = aimX1 + guiTxt.pixelInset.width * 0.4f;
            if (INCREMENTAL_CONTROL)
            {
                joyAngle = (- (MIN_ANGLE + ((MAX_ANGLE - MIN_ANGLE) * (Input.mousePosition.x - aimX1) / (aimX2 - aimX1))));
                ANGLE = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (ANGLE + (Mathf.Sign(joyAngle) * incSpeed * Time.deltaTime))));
            }
            else
            {
                ANGLE = Mathf.Max(MIN_ANGLE, Mathf.Min(MAX_ANGLE, (- (MIN_ANGLE + ((MAX_ANGLE - MIN_ANGLE) * (Input.mousePosition.x - aimX1) / (aimX2 - aimX1))))));
            }
            
            this.setStickPosition(Input.mousePosition.x, Input.mousePosition.y);
        }
    }
    
    public virtual void setStickPosition(float xPos, float yPos)
    {
        float stickWidth = stickObj.guiTexture.pixelInset.width;
        // The x is clamped into aimX1..aimX2 and measured from their midpoint. Half the stick's
        // width is then subtracted so the stick is centred on that offset.
        float stickX = (-stickWidth / 2) + ((Mathf.Min(aimX2, (Mathf.Max(xPos, aimX1)))) - ((aimX2 + aimX1) / 2));
        Rect inset = stickObj.guiTexture.pixelInset;
        inset.x = stickX;
        stickObj.guiTexture.pixelInset = inset;
    }
    
    public virtual void resetStick()
    {
        float stickWidth = stickObj.guiTexture.pixelInset.width;
        // Puts the stick's centre at the inset origin, the same spot setStickPosition uses for a
        // centred aim.
        float stickX = (-stickWidth / 2);
        Rect inset = stickObj.guiTexture.pixelInset;
        inset.x = stickX;
        stickObj.guiTexture.pixelInset = inset;
    }
}
