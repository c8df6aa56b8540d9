// Stand-in for UnityScript.Lang, the UnityScript runtime library: the scripts converted from
// UnityScript import the namespace, and nothing in it is called.
namespace UnityScript.Lang
{
    internal static class Namespace { }
}
