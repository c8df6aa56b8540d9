// Stand-in for UILabel, the text label of the NGUI user-interface package: the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
