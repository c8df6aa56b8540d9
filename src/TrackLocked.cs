/*
 * Handles a click on a track button. While the track is locked, it buys the track if the saved
 * credits cover the price, saves the unlock and the new balance, refreshes the credit display and
 * hides the lock visuals. Once the track is unlocked, a click saves the next level name and loads
 * the Loading scene.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackLocked : MonoBehaviour
{
    public string TrackName;
    public int TrackPrice;
    public GameObject creditManager;
    public int TotalCredits;
    public bool locked;
    public GameObject LockedGUI;
    public GameObject PriceTag;
    public string NextLevel;
    public UILabel BuyNowLabel;
    public string TrackText;
    public TrackLocked()
    {
        this.TrackName = string.Empty;
        this.NextLevel = string.Empty;
    }
    public virtual void OnClick()
    {
        if (this.locked)
        {
            // Credits are read again from PlayerPrefs on every click, so a balance changed
            // elsewhere is taken into account.
            this.TotalCredits = PlayerPrefs.GetInt("Credits");
            // Credits must be at least the price; an equal balance buys the track and leaves 0.
            if (this.TotalCredits >= this.TrackPrice)
            {
                // The track-select cards read this same key, so the purchase also shows there.
                PlayerPrefs.SetString(this.TrackName, "Unlocked");
                PlayerPrefs.SetInt("Credits", this.TotalCredits - this.TrackPrice);
                this.locked = false;
                this.creditManager.GetComponent<CreditManager>().UpdateCredits();
                this.locked = false;
                this.LockedGUI.SetActive(false);
                this.PriceTag.SetActive(false);
                this.BuyNowLabel.text = this.TrackText;
            }
            // A buying click does not load anything; the next click, with locked now false, starts
            // the level.
            return;
        }
        // The time scale stays in effect across scene loads, so it is reset to normal speed before
        // leaving.
        Time.timeScale = 1f;
        PlayerPrefs.SetString("NextLevel", this.NextLevel);
        Application.LoadLevel("Loading");
    }
    public virtual void Main()
    {
    }
}
