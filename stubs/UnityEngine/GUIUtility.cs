// Stand-in for Unity's GUIUtility (UnityEngine): GUI matrix helpers the game calls.
namespace UnityEngine
{
    public static class GUIUtility
    {
        // As in Unity, the pivot is taken in unscaled GUI pixels (group offset applied) and the rotation goes on top of GUI.matrix.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 p = new Vector3(pivotPoint.x + GUI.GroupOffset.x, pivotPoint.y + GUI.GroupOffset.y, 0f);
            Matrix4x4 rotate = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one);
            GUI.matrix = rotate * GUI.matrix;
        }
    }
}
