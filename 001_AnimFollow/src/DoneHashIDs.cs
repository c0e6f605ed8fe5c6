using UnityEngine;

/// <summary>
/// Animator hash holder on the GameController. DonePlayerHealth keeps a reference to it; the
/// animators of this game are driven by parameter names, so it holds no hashes.
/// </summary>
public class DoneHashIDs : MonoBehaviour
{
}
