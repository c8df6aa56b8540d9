// Stand-in for BlurEffect, an image effect of the renderer that blurs the camera's picture while
// the game is paused: only whether it is enabled is used.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
