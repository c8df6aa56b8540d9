/*
 * Spins the object every frame at the per-axis speeds, in degrees per second, because the rate is
 * multiplied by the frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_rotateThis : MonoBehaviour
{
    public float rotationSpeedX;
    public float rotationSpeedY;
    public float rotationSpeedZ;
    private UnityEngine.Vector3 rotationVector;
    public SM_rotateThis()
    {
        this.rotationSpeedX = 90f;
        this.rotationVector = new UnityEngine.Vector3(this.rotationSpeedX, this.rotationSpeedY, this.rotationSpeedZ);
    }
    public virtual void Update()
    {
        // For example, at the default 90 on X and a 0.02 s frame, the object turns 1.8 degrees
        // that frame, which is a quarter turn per second.
        this.transform.Rotate(new UnityEngine.Vector3(this.rotationSpeedX, this.rotationSpeedY, this.rotationSpeedZ) * UnityEngine.Time.deltaTime);
    }
    public virtual void Main()
    {
    }
}
