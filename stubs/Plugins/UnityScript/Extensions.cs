// Stand-in for the UnityScript runtime's Extensions (UnityScript.Lang): the 'length' property of built-in arrays as decompiled scripts call it.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array a)
        {
            return a.Length;
        }
    }
}
