// Stand-in for Unity Serializer's bundled Radical helpers (Unity Serializer): re-parenting one object under another.
using UnityEngine;

public static class Radical
{
    public static void SetParent(GameObject child, GameObject parent)
    {
        child.transform.parent = parent == null ? null : parent.transform;
    }
}
