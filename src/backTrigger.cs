/*
 * Sends StopNow to any Enemy-tagged collider that enters this trigger and leaves all other
 * colliders alone.
 */
using System;
using UnityEngine;

[Serializable]
public class backTrigger : MonoBehaviour
{
    public backTrigger() { }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // The tag must match exactly, so untagged or differently tagged objects pass through
        // unaffected.
        if (other.tag == "Enemy")
        {
            other.SendMessage("StopNow");
        }
    }
    public virtual void Main()
    {
    }
}
