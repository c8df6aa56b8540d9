using System;
using UnityEngine;

/// <summary>
/// The loading level's script: loads the level saved under "NextLevel".
/// </summary>
[Serializable]
public class Loading : MonoBehaviour
{
    public Loading() { }
    public virtual void Start()
    {
        Application.LoadLevel(PlayerPrefs.GetString("NextLevel"));
    }
}
