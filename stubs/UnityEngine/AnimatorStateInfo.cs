// Stand-in for Unity's AnimatorStateInfo (UnityEngine): the state an Animator was last asked to play on a layer.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int fullPath;
        private int shortName;

        internal AnimatorStateInfo(int fullPathHash, int shortNameHash)
        {
            fullPath = fullPathHash;
            shortName = shortNameHash;
        }

        // No controller assets exist here, so a state's tag is taken to be its own name.
        public int tagHash => shortName;

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPath || h == shortName;
        }

        public bool IsTag(string tag) => Animator.StringToHash(tag) == tagHash;
    }
}
