using System;
using UnityEngine;

/// <summary>
/// Shows the saved "Credits" on the menu.
/// </summary>
[Serializable]
public class CreditManager : MonoBehaviour
{
    public UILabel CreditsLabel;
    public CreditManager() { }
    public virtual void Start()
    {
        this.UpdateCredits();
    }
    public virtual void UpdateCredits()
    {
        this.CreditsLabel.text = PlayerPrefs.GetInt("Credits").ToString();
    }
}
