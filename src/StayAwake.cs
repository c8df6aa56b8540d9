/*
 * Keeps the device screen from dimming or sleeping from the moment this object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class StayAwake : MonoBehaviour
{
    public StayAwake() { }
    public virtual void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
