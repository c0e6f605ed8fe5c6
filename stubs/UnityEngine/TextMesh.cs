// Stand-in for Unity's TextMesh (UnityEngine): 3D text that holds the string the game writes.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
