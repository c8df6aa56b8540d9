using System;
using UnityEngine;

/// <summary>
/// The race clock on the race UI. It counts scaled time from StartNow, so a pause stops it.
/// </summary>
[Serializable]
public class RaceTimer : MonoBehaviour
{
    public UILabel TimerLabel;
    private float startTime;
    private bool running;
    public RaceTimer() { }
    public virtual void StartNow()
    {
        this.startTime = Time.time;
        this.running = true;
    }
    public virtual void Update()
    {
        if (!this.running) return;
        float elapsed = Time.time - this.startTime;
        this.TimerLabel.text = String.Format("{0:00}:{1:00.0}", Mathf.Floor(elapsed / 60f), elapsed % 60f);
    }
}
