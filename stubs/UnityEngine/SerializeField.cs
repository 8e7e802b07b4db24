// Stand-in for the Unity engine: UnityEngine.SerializeField (Instantiate copies such fields), headless.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
