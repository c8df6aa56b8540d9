/*
 * Runs a race intro. Start launches StartAnim, which turns off the follow camera and waits for the
 * intro camera clip to finish, then launches StartRace. StartRace switches cameras and shows one
 * countdown label per second. When the count ends, it gives the enemies and the player their
 * controls, starts the race timer and destroys this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Starter : MonoBehaviour
{
    /// <summary>
    /// The count runs from countMax down to 0 inclusive, and LabelsObjs is indexed by the current
    /// count, so it needs countMax + 1 entries.
    /// </summary>
    public int countMax;
    private int countDown;
    public GameObject[] LabelsObjs;
    public GameObject[] Enemy;
    public GameObject Player;
    public GameObject FollowCamera;
    public Camera myCam;
    public RaceTimer UITimer;
    public GameObject[] UIContents;
    public string CamAnim;
    public Starter() { this.CamAnim = string.Empty; }
    public virtual void Start()
    {
        this.StartCoroutine(this.StartAnim());
    }
    public virtual System.Collections.IEnumerator StartRace()
    {
        this.FollowCamera.GetComponent<Camera>().enabled = true;
        this.FollowCamera.GetComponent<AudioListener>().enabled = true;
        this.myCam.enabled = false;
        // The follow camera's listener takes over as this object's own listener is removed.
        UnityEngine.Object.Destroy(this.GetComponent<AudioListener>());
        this.countDown = this.countMax;
        // For example, with countMax 3, labels 3, 2, 1 and 0 each show for one second, about 4 s
        // in all.
        while (this.countDown > -1)
        {
            // At count 1 the UI contents are switched on as well, one step before the countdown
            // ends.
            if (this.countDown == 1)
            {
                this.LabelsObjs[this.countDown].SetActive(true);
                for (int i = 0; i < this.UIContents.Length; i++)
                {
                    this.UIContents[i].SetActive(true);
                }
            }
            else
            {
                this.LabelsObjs[this.countDown].SetActive(true);
            }
            yield return new UnityEngine.WaitForSeconds(1f);
            this.LabelsObjs[this.countDown].SetActive(false);
            this.countDown--;
        }
        for (int j = 0; j < this.Enemy.Length; j++)
        {
            this.Enemy[j].SendMessage("EnableControls");
        }
        this.Player.SendMessage("EnableControls");
        this.Player.GetComponent<myPosition>().enabled = true;
        this.UITimer.StartNow();
        // This comes last, after everything is enabled, because destroying the object also ends
        // this coroutine.
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual System.Collections.IEnumerator StartAnim()
    {
        this.FollowCamera.GetComponent<Camera>().enabled = false;
        this.FollowCamera.GetComponent<AudioListener>().enabled = false;
        // The wait equals the length of the clip named CamAnim on this object's Animation, so that
        // clip must exist.
        yield return new UnityEngine.WaitForSeconds(this.GetComponent<Animation>()[this.CamAnim].length);
        this.StartCoroutine(this.StartRace());
    }
    public virtual void Main()
    {
    }
}
