/*
 * Shows a cannon overheat warning that grows as ammo runs low. setBuffer, fed each frame by
 * FireTouch, turns the ammo count into a target opacity. Update eases the current opacity toward
 * that target and applies it to this object's text and, as a red tint, to six cannon overlay
 * materials. Opacity drops to zero while the score screen shows.
 */
using System;
using UnityEngine;

[Serializable]
public class CannonOverHeatController : MonoBehaviour
{
    public GUIText mguiText;
    public int ammoCount = 10000;
    public int lastAmmoCount;
    public Color c;
    public float talpha = 0;
    public float alpha = 0;
    public float lastAlpha = 1;
    public Material cannonMaterial;
    public Material cannonMaterial2;
    public Material cannonMaterial3;
    public Material cannonMaterial4;
    public Material cannonMaterial5;
    public Material cannonMaterial6;
    public GameSound gameSoundScript;
    public CannonOverHeatController()
    {
        // Starts one above ammoCount so the two differ from the outset.
        lastAmmoCount = ammoCount + 1;
    }
    
    public virtual void Start()
    {
        mguiText = (GUIText) GetComponent(typeof(GUIText));
        GameObject partObj = GameObject.Find("canhaoOverlay/canhaoBase/baseFrente/baseGrande1");
        // Renderer.material returns a per-renderer material instance, so the tint affects only
        // these overlay parts.
        cannonMaterial = partObj.renderer.material;
        partObj = GameObject.Find("canhaoOverlay/canhaoBase/baseFrente/basePequena");
        cannonMaterial2 = partObj.renderer.material;
        partObj = GameObject.Find("canhaoOverlay/canhaoBase/baseTraseira/baseGrande2");
        cannonMaterial3 = partObj.renderer.material;
        partObj = GameObject.Find("canhaoOverlay/canhaoPontaJ1/canhaoPontaJ2/canhaoBase 1");
        cannonMaterial4 = partObj.renderer.material;
        partObj = GameObject.Find("canhaoOverlay/canhaoPontaJ1/canhaoPontaJ2/canhaoBase 1/canhaoMeio");
        cannonMaterial5 = partObj.renderer.material;
        partObj = GameObject.Find("canhaoOverlay/canhaoPontaJ1/canhaoPontaJ2/canhaoBase 1/canhaoMeio/canhaoPonta");
        cannonMaterial6 = partObj.renderer.material;
        GameObject godObj = GameObject.Find("God");
        gameSoundScript = (GameSound) godObj.GetComponent(typeof(GameSound));
    }
    
    public virtual void Main()
    {
    }
    
    public virtual void Update()
    {
        if ((!Score.isShowingScore()))
        {
            // Eases alpha toward talpha at 4 × deltaTime per frame.
            alpha = Mathf.Lerp(alpha, talpha, (Time.deltaTime * 4));
        }
        else
        {
            alpha = 0;
            talpha = 0;
        }
        // Colours are rewritten only when alpha changed. lastAlpha starts at 1 and alpha at 0, so
        // the first frame always writes.
        if ((alpha != lastAlpha))
        {
            c = mguiText.material.color;
            c.a = alpha;
            mguiText.material.color = c;
            c = cannonMaterial.color;
            // The overlay is tinted pure red at three quarters of the text's opacity.
            c.a = (alpha * 0.75f);
            c.r = 1.00f;
            c.g = 0;
            c.b = 0;
            cannonMaterial.color = c;
            cannonMaterial2.color = c;
            cannonMaterial3.color = c;
            cannonMaterial4.color = c;
            cannonMaterial5.color = c;
            cannonMaterial6.color = c;
        }
        lastAlpha = alpha;
        lastAmmoCount = ammoCount;
    }
    
    public virtual void setBuffer(int ammo)
    {
        this.ammoCount = ammo;
        if ((this.ammoCount < 6))
        {
            // Below 6 shots left, the warning scales linearly: 3 ammo gives 0.5 and 0 ammo gives
            // 1. At 6 or more it fades out.
            talpha = (1 - (((float) (ammoCount)) / 6));
        }
        else
        {
            talpha = 0;
        }
    }
}
