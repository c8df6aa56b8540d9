using System;
using UnityEngine;

/// <summary>
/// An enemy rider. Stands still until EnableControls, then rides from waypoint to waypoint;
/// myWayPoint counts the waypoints reached and is never wrapped, so it ranks the riders.
/// </summary>
[Serializable]
public class AI_Bike : MonoBehaviour
{
    public Transform[] WayPoints;
    public float TopSpeed;
    public float TurnSpeed;
    public float Acceleration;
    public int myWayPoint;
    private float speed;
    private bool turning;
    private bool controls;
    private bool stopped;
    public AI_Bike()
    {
        this.TopSpeed = 20f;
        this.TurnSpeed = 8f;
        this.Acceleration = 5f;
    }
    public virtual void Update()
    {
        if (!this.controls || this.stopped) return;
        // In a turn the rider slows down to TurnSpeed until it reaches the next waypoint.
        this.speed = Mathf.MoveTowards(this.speed, this.turning ? this.TurnSpeed : this.TopSpeed, this.Acceleration * Time.deltaTime);
        UnityEngine.Vector3 target = this.WayPoints[this.myWayPoint % this.WayPoints.Length].position;
        this.transform.position = UnityEngine.Vector3.MoveTowards(this.transform.position, target, this.speed * Time.deltaTime);
        if (this.transform.position == target)
        {
            this.myWayPoint++;
            this.turning = false;
        }
    }
    public virtual void EnableControls()
    {
        this.controls = true;
    }
    public virtual void Turn(int Val)
    {
        this.turning = Val == 1;
    }
    public virtual void Speed(int Val)
    {
        this.speed = Val;
    }
    public virtual void StopNow()
    {
        this.stopped = true;
    }
}
