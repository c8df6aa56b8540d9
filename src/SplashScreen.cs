/*
 * Shows a splash image with a blinking prompt and loads the Menu scene as soon as an active touch
 * or the left mouse button is detected. The GUI is laid out in a fixed 1280 by 800 space and
 * scaled to the real screen.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScreen : MonoBehaviour
{
    public float native_width;
    public float native_height;
    public UnityEngine.Texture2D background;
    public UnityEngine.Rect r1;
    public UnityEngine.GUISkin guiSkin;
    public string textOnScreen;
    public SplashScreen()
    {
        this.native_width = 1280f;
        this.native_height = 800f;
        // The label is placed relative to the native width, at x = 1280 - 183 = 1097 and 26 down,
        // so its 250 width runs past the right edge.
        this.r1 = new UnityEngine.Rect(this.native_width - 183f, 26f, 250f, 50f);
        this.textOnScreen = "TAP SCREEN TO CONTINUE...";
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        for (int i = 0; i < UnityEngine.Input.touchCount; i++)
        {
            UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
            // A touch counts unless it is cancelled or ended, so a finger that has just begun or
            // is being held triggers the load.
            if (touch.phase != UnityEngine.TouchPhase.Canceled && touch.phase != UnityEngine.TouchPhase.Ended)
            {
                UnityEngine.Application.LoadLevel("Menu");
            }
        }
        if (UnityEngine.Input.GetMouseButton(0))
        {
            UnityEngine.Application.LoadLevel("Menu");
        }
    }
    public virtual void OnGUI()
    {
        // On a 1920 by 1200 screen both factors are 1.5, so the 1280 by 800 background fills the
        // screen.
        float resX = UnityEngine.Screen.width / this.native_width;
        float resY = UnityEngine.Screen.height / this.native_height;
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity, new UnityEngine.Vector3(resX, resY, 1f));
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, this.native_width, this.native_height), this.background, UnityEngine.ScaleMode.ScaleToFit, true, 0f);
        // The prompt blinks: it is drawn only during the first 0.7 s of each second and hidden for
        // the remaining 0.3 s.
        if (UnityEngine.Time.time % 1f >= 0.7f) return;
        // This uses the skin's third custom style, so the skin needs at least three.
        UnityEngine.GUI.Label(this.r1, this.textOnScreen, this.guiSkin.customStyles[2]);
    }
    public virtual void Main()
    {
    }
}
