using UnityEngine;

/// <summary>
/// Mission menu on the "MissionMenu" object of the legacy world selector; its users read nothing
/// from it.
/// </summary>
public class CreateFloatingMissions : MonoBehaviour
{
}
