// Stand-in for UnityEngine's SerializeField attribute (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
