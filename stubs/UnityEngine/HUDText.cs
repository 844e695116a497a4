// Stands in for the NGUI HUD Text plug-in's HUDText (floating numbers over units): Add prints the text
// to standard error instead of showing it.
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public void Add(object obj, Color c, float stayDuration)
    {
        Debug.Log("HUDText " + name + ": " + obj);
    }
}
