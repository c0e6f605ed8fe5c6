using UnityEngine;

/// <summary>
/// Mission display of the main menu (inspector field of MainScreen); the menu reads nothing from it.
/// </summary>
public class MissionDisplayManager : MonoBehaviour
{
}
