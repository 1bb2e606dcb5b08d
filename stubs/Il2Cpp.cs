// Stand-in for the Il2Cpp runtime and the unhollower's types that the game's assemblies expose.
namespace Il2CppSystem
{
    public static class Math
    {
        public static byte Min(byte a, byte b) => System.Math.Min(a, b);
    }
}

namespace Il2CppSystem.Collections.Generic
{
    public class List<T> : System.Collections.Generic.List<T>
    {
        public int _size => Count;
    }
}

namespace UnhollowerBaseLib
{
    // The unhollowed array that the game's array fields hold, made from a plain array.
    public class Il2CppStructArray<T> where T : unmanaged
    {
        readonly T[] items;
        Il2CppStructArray(T[] items) { this.items = items; }
        public static implicit operator Il2CppStructArray<T>(T[] items) => new Il2CppStructArray<T>(items);
        public T this[int index] => items[index];
        public int Length => items.Length;
    }
}
