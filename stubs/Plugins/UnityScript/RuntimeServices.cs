// Stand-in for the Boo runtime's RuntimeServices (Boo.Lang.Runtime): the decompiled scripts import this namespace but call none of its members.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
    }
}
