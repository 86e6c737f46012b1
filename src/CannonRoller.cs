/*
 * Each frame, sets the object's z rotation to the shared aim angle minus 90 degrees, so aim 0
 * gives −90.
 */
using System;
using UnityEngine;

[Serializable]
public class CannonRoller : MonoBehaviour
{
    public float speed = 66;
    public float rSpeed = 10;
    public float controlSpeed = 10;
    public Vector3 angles = new Vector3(0, 0, 0);
    public virtual void Update()
    {
        angles.z = AimTouch.ANGLE - 90;
        transform.eulerAngles = angles;
    }
    
    public virtual void Main()
    {
    }
}
