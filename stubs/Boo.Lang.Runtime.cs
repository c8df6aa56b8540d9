// Stand-in for Boo.Lang.Runtime, the Boo runtime that the converted scripts compare values with.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object lhs, object rhs) => object.Equals(lhs, rhs);
    }
}
