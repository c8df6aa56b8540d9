/*
 * Plays a bike-mounting animation at start, waits a fixed 3.5 s, then queues the drive-start clip
 * followed by the looping drive clip.
 */
using System;
using UnityEngine;

[Serializable]
public class StartAnim : MonoBehaviour
{
    public StartAnim() { }
    public virtual void Start()
    {
        this.StartCoroutine(this.PlayAnim());
    }
    public virtual void Update()
    {
    }
    public virtual System.Collections.IEnumerator PlayAnim()
    {
        this.gameObject.GetComponent<Animation>().Play("MountBike");
        yield return new UnityEngine.WaitForSeconds(3.5f);
        // CrossFadeQueued begins each clip after the previous one finishes, so DriveLoop follows
        // DriveStart.
        this.gameObject.GetComponent<Animation>().CrossFadeQueued("DriveStart");
        this.gameObject.GetComponent<Animation>().CrossFadeQueued("DriveLoop");
    }
    public virtual void Main()
    {
    }
}
