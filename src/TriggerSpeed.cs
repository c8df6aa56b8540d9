/*
 * When an Enemy-tagged collider enters this trigger, it is sent Turn with 1 and Speed with 0, and
 * other colliders are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerSpeed : MonoBehaviour
{
    public TriggerSpeed() { }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.tag != "Enemy")
            return;
        // With SendMessage's default options, an enemy that has no Turn or Speed method causes an
        // error to be reported.
        other.SendMessage("Turn", 1);
        other.SendMessage("Speed", 0);
    }
    public virtual void Main()
    {
    }
}
