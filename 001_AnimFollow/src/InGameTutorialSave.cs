using System;
using UnityEngine;

/// <summary>
/// Saved tutorial flags, on the object tagged "PlayerInformation".
/// </summary>
[Serializable()]
public class InGameTutorialSave : MonoBehaviour
{
	public bool shopTutorialIsEnded;
	public bool canRateAppWindowsBeShown;
}
