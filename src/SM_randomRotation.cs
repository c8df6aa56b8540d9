/*
 * Gives the object a one-time random rotation at start, with each axis drawn from minus to plus
 * its own maximum.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_randomRotation : MonoBehaviour
{
    public float rotationMaxX;
    public float rotationMaxY;
    public float rotationMaxZ;
    /// <summary>
    /// Only the Y maximum has a default, so X and Z get a zero offset until set.
    /// </summary>
    public SM_randomRotation() { this.rotationMaxY = 360f; }
    public virtual void Start()
    {
        float x = UnityEngine.Random.Range(-this.rotationMaxX, this.rotationMaxX);
        float y = UnityEngine.Random.Range(-this.rotationMaxY, this.rotationMaxY);
        float z = UnityEngine.Random.Range(-this.rotationMaxZ, this.rotationMaxZ);
        this.transform.Rotate(x, y, z);
    }
    public virtual void Main()
    {
    }
}
