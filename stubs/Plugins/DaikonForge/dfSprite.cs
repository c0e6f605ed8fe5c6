// Stand-in for Daikon Forge GUI's dfSprite (dfSprite): a sprite control that holds its position relative to its parent control.
using UnityEngine;

public class dfSprite : MonoBehaviour
{
    Vector3 relativePosition;

    public void setRelativePosition(Vector3 value)
    {
        relativePosition = value;
    }
}
