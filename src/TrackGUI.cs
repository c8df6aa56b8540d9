/*
 * Draws one track's card on the selection screen and decides from saved player data whether it is
 * locked. Start unlocks the track when the saved total XP reaches the required XP, and always
 * unlocks Track1. It saves the state under the track name and sets the locked and show flags.
 * OnGUI draws the track, the prize and three reward lines. While show is set it adds a lock
 * overlay; otherwise it offers a select button that passes the reward arrays to myPosition and
 * loads the track scene.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackGUI : MonoBehaviour
{
    private float native_width;
    private float native_height;
    public string TrackName;
    public int myXP;
    private int TotalXP;
    public bool locked;
    public bool show;
    public Rect TrackR;
    public Texture2D Track;
    public Rect LabelR1;
    public Rect LabelR2;
    public Rect LabelR3;
    public Rect LabelR4;
    public Rect LockR;
    public Texture2D Lock;
    public Rect PrizeR;
    public Texture2D PrizeTex;
    public int[] Money;
    public int[] XP;
    public GUISkin mySkin;
    public Rect SelectR;
    public GUIStyle SelectStyle;
    public string LoadTrack;
    public GameObject PlayService;
    public TrackGUI()
    {
        this.native_width = 1280f;
        this.native_height = 800f;
        this.TrackName = string.Empty;
        this.TrackR = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.LabelR1 = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.LabelR2 = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.LabelR3 = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.LabelR4 = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.LockR = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.PrizeR = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.SelectR = new UnityEngine.Rect(0f, 0f, 0f, 0f);
        this.LoadTrack = string.Empty;
    }
    public virtual void Start()
    {
        // Start sends UnlockTracker to this object whenever the XP threshold is met, so an object
        // named PlayServices must exist by then.
        this.PlayService = GameObject.Find("PlayServices");
        if (this.TrackName == "Track1")
        {
            PlayerPrefs.SetString(this.TrackName, "Unlocked");
        }
        this.TotalXP = PlayerPrefs.GetInt("XP");
        // For example, with myXP 500, a saved XP of 650 marks the track Unlocked, while 400 leaves
        // the earlier saved value in place. The message is sent on every Start that meets the
        // threshold.
        if (this.TotalXP >= this.myXP)
        {
            PlayerPrefs.SetString(this.TrackName, "Unlocked");
            this.PlayService.SendMessage("UnlockTracker");
            this.locked = false;
            this.show = false;
        }
        // The saved string sets the final flags: an empty value is a first visit and is saved as
        // Locked, Locked keeps the card locked, and Unlocked clears both flags.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(this.TrackName)))
        {
            PlayerPrefs.SetString(this.TrackName, "Locked");
            this.locked = true;
            this.show = true;
        }
        else if (PlayerPrefs.GetString(this.TrackName) == "Locked")
        {
            this.locked = true;
            this.show = true;
        }
        else
        {
            if (PlayerPrefs.GetString(this.TrackName) == "Unlocked")
            {
                this.locked = false;
                this.show = false;
            }
        }
    }
    public virtual void Update()
    {
    }
    public virtual void OnGUI()
    {
        // Both factors map the 1280 by 800 native layout onto the real screen, the same way the
        // splash screen does.
        float resX = Screen.width / this.native_width;
        float resY = Screen.height / this.native_height;
        GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity, new UnityEngine.Vector3(resX, resY, 1f));
        GUI.DrawTexture(this.TrackR, this.Track, UnityEngine.ScaleMode.ScaleToFit, true, 0f);
        GUI.DrawTexture(this.PrizeR, this.PrizeTex, UnityEngine.ScaleMode.ScaleToFit, true, 0f);
        // Money and XP each need at least three entries, one per reward line, and the skin needs
        // at least ten custom styles.
        GUI.Label(this.LabelR1, "$ " + this.Money[0].ToString() + "  XP: " + this.XP[0].ToString(), this.mySkin.customStyles[9]);
        GUI.Label(this.LabelR2, "$ " + this.Money[1].ToString() + "  XP: " + this.XP[1].ToString(), this.mySkin.customStyles[9]);
        GUI.Label(this.LabelR3, "$ " + this.Money[2].ToString() + "  XP: " + this.XP[2].ToString(), this.mySkin.customStyles[9]);
        if (this.show)
        {
            GUI.DrawTexture(this.LockR, this.Lock, UnityEngine.ScaleMode.ScaleToFit, true, 0f);
            GUI.Label(this.LabelR4, "To Unlock: \n" + this.myXP.ToString() + " XP Needed", this.mySkin.customStyles[9]);
        }
        // No button is drawn while the lock overlay shows, so a locked card cannot be selected.
        if (this.show) return;
        if (!GUI.Button(this.SelectR, string.Empty, this.SelectStyle)) return;
        // Even with show cleared, a card that is still marked locked ignores the click.
        if (this.locked) return;
        UnityEngine.Camera.main.SendMessage("Click");
        // The static fields are set before the scene loads so the chosen track's rewards are still
        // available after the change.
        myPosition.myXp = this.XP;
        myPosition.myMoney = this.Money;
        Application.LoadLevel(this.LoadTrack);
    }
    public virtual void Main()
    {
    }
}
