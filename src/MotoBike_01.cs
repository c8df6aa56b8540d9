using System;
using UnityEngine;

/// <summary>
/// The player's bike. Stands still until EnableControls, then rides from waypoint to waypoint at
/// the throttle of the "Vertical" axis. It starts behind WayPoints[0], so each time it reaches
/// WayPoints[0] a lap is counted, the first one included.
/// </summary>
[Serializable]
public class MotoBike_01 : MonoBehaviour
{
    public static int mySpeed;
    public Transform[] WayPoints;
    public float TopSpeed;
    public float Acceleration;
    public int myWayPoint;
    private float speed;
    private int laps;
    private bool controls;
    private bool auto;
    public MotoBike_01()
    {
        this.TopSpeed = 30f;
        this.Acceleration = 10f;
    }
    public virtual void Update()
    {
        if (!this.controls) return;
        // After the finish the bike rides on at full throttle and ignores the input.
        float throttle = this.auto ? 1f : Input.GetAxis("Vertical");
        this.speed = Mathf.MoveTowards(this.speed, this.TopSpeed * throttle, this.Acceleration * Time.deltaTime);
        MotoBike_01.mySpeed = (int)this.speed;
        int index = this.myWayPoint % this.WayPoints.Length;
        UnityEngine.Vector3 target = this.WayPoints[index].position;
        this.transform.position = UnityEngine.Vector3.MoveTowards(this.transform.position, target, this.speed * Time.deltaTime);
        if (this.transform.position != target) return;
        this.myWayPoint++;
        this.gameObject.SendMessage("GetCheckpoits", index);
        if (index == 0)
        {
            this.laps++;
            this.gameObject.SendMessage("Getlaps", this.laps);
        }
    }
    public virtual void EnableControls()
    {
        this.controls = true;
    }
    public virtual void Auto()
    {
        this.auto = true;
    }
}
