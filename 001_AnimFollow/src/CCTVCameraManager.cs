/*
 * Holds two inspector-editable alarm colours, for kills and discoveries, both defaulting to the
 * same opaque red-blue mix.
 */
using UnityEngine;

public class CCTVCameraManager : MonoBehaviour 
{
    public Color alarmColor_Kill = new Color(255.0f / 255.0f, 0.0f / 255.0f, 127.5f / 255.0f, 255.0f / 255.0f);
    public Color alarmColor_Discover = new Color(255.0f / 255.0f, 0.0f / 255.0f, 127.5f / 255.0f, 255.0f / 255.0f);
}
