using System;
using UnityEngine;

/// <summary>
/// On the main camera, which gets "Click" from every button: plays the camera's click sound.
/// </summary>
[Serializable]
public class ClickSound : MonoBehaviour
{
    public ClickSound() { }
    public virtual void Click()
    {
        this.GetComponent<AudioSource>().Play();
    }
}
