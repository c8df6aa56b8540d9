/*
 * Scales the object uniformly at start by one random factor between the minimum and maximum, which
 * default to 1 and 2.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_randomScale : MonoBehaviour
{
    public float minScale;
    public float maxScale;
    public SM_randomScale()
    {
        this.minScale = 1f;
        this.maxScale = 2f;
    }
    public virtual void Start()
    {
        float randomScale = UnityEngine.Random.Range(this.minScale, this.maxScale);
        // Using the same factor on all three axes keeps the object's proportions and replaces its
        // previous local scale.
        this.transform.localScale = new UnityEngine.Vector3(randomScale, randomScale, randomScale);
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
