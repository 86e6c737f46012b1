/*
 * Handles firing from a touch fire area, the Jump button or a left mouse click, limited by an ammo
 * bucket that refills over time. fire spawns a missile along AimTouch.ANGLE, restarts the cannon
 * animations and reports the missile to Score. Update refills ammo every frame and passes the
 * count to CannonOverHeatController so its warning tracks the remaining shots. Two textures swap
 * to show the fire button as pressed or released.
 */
using System;
using UnityEngine;

[Serializable]
public class FireTouch : MonoBehaviour
{
    public Transform missilePrefab;
    public int missileSpeed = 400000;
    public Vector3 missileOffset = new Vector3(-14, 0, 0);
    public Vector3 missileRotationOffset = new Vector3(0, 0, 90f);
    public GUITexture guiTxt;
    public GUIText cannonOverheatTitleText;
    public CannonOverHeatController cannonOverheatTitleScript;
    public GUIText cannonOverheatText;
    public CannonOverHeatController cannonOverheatScript;
    public bool on = false;
    public GUITexture fireOff;
    public GUITexture fireOn;
    public GameSound gameSoundScript;
    public Transform cannonTipTransform;
    public Transform cannonTransform;
    public Transform cannonOverlayTransform;
    public bool mobileVersion = false;
    public bool isTouched = false;
    public float aimX1;
    public float aimX2;
    public int MAX_AMMO = 10;
    public int ammoCount;
    public float lastAmmoIncreaseTime;
    public AnimationState s;
    public float lastFireTime;
    public Vector3 auxV;
    public FireTouch()
    {
        // Field initializers run before the constructor body, so the bucket starts full at 10.
        ammoCount = this.MAX_AMMO;
    }
    
    public virtual void Start()
    {
        GameObject overheatObj = GameObject.Find("CannonOverHeating");
        cannonOverheatText = (GUIText) overheatObj.GetComponent(typeof(GUIText));
        cannonOverheatScript = (CannonOverHeatController) overheatObj.GetComponent(typeof(CannonOverHeatController));
        guiTxt = (GUITexture) GetComponent(typeof(GUITexture));
        fireOff = guiTxt;
        GameObject firePressedObj = GameObject.Find("FireAreaPressed");
        fireOn = (GUITexture) firePressedObj.GetComponent(typeof(GUITexture));
        GameObject godObj = GameObject.Find("God");
        gameSoundScript = (GameSound) godObj.GetComponent(typeof(GameSound));
        cannonTipTransform = GameObject.Find("canhao/canhaoPontaJ1").transform;
        cannonTransform = GameObject.Find("canhao").transform;
        cannonOverlayTransform = GameObject.Find("canhaoOverlay").transform;
        this.mobileVersion = ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android));
        cannonTipTransform = GameObject.Find("canhao/canhaoPontaJ1").transform;
        this.preInitShot();
    }
    
    public virtual void preInitShot()
    {
        // At startup, one missile is spawned from the cannon tip with ten times the normal force
        // and marked fake through MissileController.
        Transform myMissile = (Transform) GameObject.Instantiate(this.missilePrefab, cannonTipTransform.position + cannonTipTransform.TransformDirection(this.missileOffset), Quaternion.identity);
        myMissile.rigidbody.AddForce(cannonTipTransform.right * ((-10 * this.missileSpeed)));
        myMissile.rotation = cannonTipTransform.rotation;
        myMissile.Rotate(this.missileRotationOffset);
        MissileController missileScript = (MissileController) myMissile.gameObject.GetComponent(typeof(MissileController));
        missileScript.setFake(true);
    }
    
    public virtual void Main()
    {
    }
    
    public virtual void OnMouseDown()
    {
        if ((!Score.isShowingScore()))
        {
        }
    }
    
    public virtual void OnMouseUp()
    {
        this.setFireOff();
    }
    
    public virtual void setFireOn()
    {
        if ((!Score.isShowingScore() && (!this.on)))
        {
            this.fireOff.enabled = false;
            this.fireOn.enabled = true;
            this.on = true;
        }
    }
    
    public virtual void setFireOff()
    {
        if ((!Score.isShowingScore() && this.on))
        {
            this.fireOff.enabled = true;
            this.fireOn.enabled = false;
            this.on = false;
        }
    }
    
    public virtual void Update()
    {
        // Firing input and ammo refill both stop while the score screen shows.
        if (Score.isShowingScore()) return;
        this.ammoTokenBucket();
        isTouched = false;
        for (int i = 0; i < Input.touchCount; i ++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began) || (Input.GetTouch(i).phase.Equals(TouchPhase.Moved) || Input.GetTouch(i).phase.Equals(TouchPhase.Ended)))
            {
                if ((Time.timeScale > 0))
                {
                    aimX1 = Screen.width * transform.position.x - guiTxt.pixelInset.width * 0.5f;
                    aimX2 = aimX1 + guiTxt.pixelInset.width;
                    // The fire area is this texture's pixel width centred on its viewport x, in
                    // the lower half of the screen.
                    if ((Input.GetTouch(i).position.x > aimX1 && ((Input.GetTouch(i).position.x < aimX2 && (Input.GetTouch(i).position.y < (Screen.height * 0.5))))))
                    {
                        // Only Began fires, so holding a finger gives one shot. Moved keeps the
                        // button drawn as pressed.
                        if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                        {
                            this.setFireOn();
                            this.fire();
                            isTouched = true;
                        }
                        else if (Input.GetTouch(i).phase.Equals(TouchPhase.Moved))
                        {
                            isTouched = true;
                        }
                    }
                }
            }
            if ((!isTouched && this.on))
            {
                this.setFireOff();
            }
        }
        // The Jump button fires on every platform. Without it, and with no touch on the area, the
        // button is released.
        if (Input.GetButtonDown("Jump"))
        {
            this.fire();
            this.setFireOn();
		}
        else if (!isTouched)
        {
            this.setFireOff();
        }
        if ((!this.mobileVersion))
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A desktop click fires only in the middle half of the screen, below its top
                // quarter, and only at normal or faster time scale.
                if ((Input.mousePosition.x > (Screen.width * 0.25f) && ((Input.mousePosition.x <= (Screen.width * 0.75f)) && (Input.mousePosition.y < (Screen.height * 0.75f)))))
                {
                    if ((Time.timeScale >= 1))
                    {
                        this.fire();
                        this.setFireOn();
                        // Returning here skips the setFireOff below, so the button stays pressed
                        // for this frame.
                        return;
                    }
                }
            }
            this.setFireOff();
        }
    }
    
    public virtual void ammoTokenBucket()
    {
        // Adds one shot per ammoIncreaseItvl seconds, up to MAX_AMMO. The timer resets even when
        // full, so no refill builds up beyond the cap. An empty bucket needs 10 intervals to
        // refill.
        if ((Time.time - lastAmmoIncreaseTime) > DifficultyController.ammoIncreaseItvl)
        {
            if (this.ammoCount < this.MAX_AMMO)
            {
                this.ammoCount++;
            }
            lastAmmoIncreaseTime = Time.time;
        }
        cannonOverheatScript.setBuffer(ammoCount);
    }

    public virtual bool hasAmmo()
    {
        return (this.ammoCount > 0);
    }
    
    public virtual void setHotCannonWarningLevel()
    {
        
    }
    
    public virtual bool fire()
    {
        if ((!this.hasAmmo()))
        {
            this.setHotCannonWarningLevel();
            gameSoundScript.playOverheat();
            return false;
        }
        else
        {
            // Shots closer than 0.033 s are refused without spending ammo, which allows at most
            // about 30 per second.
            if (((Time.time - lastFireTime) > 0.033f))
            {
                this.ammoCount--;
                this.setHotCannonWarningLevel();
            }
            else
            {
                return false;
            }
            lastFireTime = Time.time;
            // With offset x = −14, auxV = (−14·sin a, 14·cos a, 0). At ANGLE 0 the missile spawns
            // 14 units above the tip.
            auxV.x = this.missileOffset.x * Mathf.Sin((Mathf.Deg2Rad * AimTouch.ANGLE));
            auxV.y = -this.missileOffset.x * Mathf.Cos((Mathf.Deg2Rad * AimTouch.ANGLE));
            auxV.z = 0;
            Transform myMissile = (Transform) GameObject.Instantiate(this.missilePrefab, cannonTipTransform.position + auxV, Quaternion.identity);
            // auxV / −14 is (sin a, −cos a, 0). Scaling by −missileSpeed gives a force of
            // missileSpeed along the spawn offset: straight up at ANGLE 0, and to the left at +90.
            myMissile.rigidbody.AddForce(auxV / missileOffset.x * (this.missileSpeed * -1));
            myMissile.rotation = cannonTipTransform.rotation;
            myMissile.Rotate(this.missileRotationOffset);
            if (cannonTransform.animation.isPlaying) cannonTransform.animation.Stop();
            s = cannonTransform.animation["fire"];
            s.speed = 1.66f;
            s.normalizedTime = 0.1f;
            // The fire animation restarts from 10% at 1.66× speed, so rapid shots each replay it.
            cannonTransform.animation.Play("fire", PlayMode.StopAll);
            // The overlay's fire animation plays only when fewer than 5 shots remain after this
            // one.
            if(ammoCount < 5){
                if (cannonOverlayTransform.animation.isPlaying) cannonOverlayTransform.animation.Stop();
                s = cannonOverlayTransform.animation["fire"];
                s.speed = 1.66f;
                s.normalizedTime = 0.1f;
                cannonOverlayTransform.animation.Play("fire", PlayMode.StopAll);
            }
            Score.shot(myMissile);
            return true;
        }
    }
}
