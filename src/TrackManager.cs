/*
 * Cycles through a set of track objects and keeps one shown at a time. fwd and Back hide the
 * current object, move the index with wrap-around, and show the new one. Start resets the index to
 * 0 but does not change which objects are active.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackManager : MonoBehaviour
{
    public GameObject[] TrackInUse;
    public int TrackToSelect;
    public TrackManager() { }
    public virtual void Start()
    {
        this.TrackToSelect = 0;
    }
    public virtual void Update()
    {
    }
    public virtual void fwd()
    {
        this.TrackInUse[this.TrackToSelect].SetActive(false);
        // For example, with 3 tracks, moving forward from index 2 wraps to 0, and Back from 0
        // wraps to 2; an empty array fails on the first access.
        if (this.TrackToSelect < this.TrackInUse.Length - 1)
        {
            this.TrackToSelect++;
        }
        else
        {
            if (this.TrackToSelect == this.TrackInUse.Length - 1)
            {
                this.TrackToSelect = 0;
            }
        }
        this.TrackInUse[this.TrackToSelect].SetActive(true);
    }
    public virtual void Back()
    {
        this.TrackInUse[this.TrackToSelect].SetActive(false);
        if (this.TrackToSelect > 0)
        {
            this.TrackToSelect--;
        }
        else
        {
            if (this.TrackToSelect == 0)
            {
                this.TrackToSelect = this.TrackInUse.Length - 1;
            }
        }
        this.TrackInUse[this.TrackToSelect].SetActive(true);
    }
    public virtual void Main()
    {
    }
}
