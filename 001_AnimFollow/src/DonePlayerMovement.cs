using UnityEngine;

/// <summary>
/// Player movement of the stealth scripts. DonePlayerHealth declares it, but the player is moved by
/// SwipeRotation and FreeMovementMotor, so it does nothing.
/// </summary>
public class DonePlayerMovement : MonoBehaviour
{
}
