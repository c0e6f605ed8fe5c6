// Stand-in for UFPS's vp_3DUtility (Ultimate FPS): the horizontal look-at angle math the damage arrows use.
using System;
using UnityEngine;

public static class vp_3DUtility
{
    // Signed angle in degrees, in the horizontal plane, from 'forward' to the direction from 'position' to 'target';
    // positive when the target is to the right (clockwise seen from above), 0 if either direction is vertical or zero.
    public static float LookAtAngleHorizontal(Vector3 position, Vector3 forward, Vector3 target)
    {
        float dx = target.x - position.x, dz = target.z - position.z;
        if ((dx == 0f && dz == 0f) || (forward.x == 0f && forward.z == 0f)) return 0f;
        double angle = (Math.Atan2(dx, dz) - Math.Atan2(forward.x, forward.z)) * (180.0 / Math.PI);
        while (angle > 180.0) angle -= 360.0;
        while (angle <= -180.0) angle += 360.0;
        return (float)angle;
    }
}
