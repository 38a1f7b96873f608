// Stand-in for Unity's Light: nothing is lit, so it has no members of its own.
using System;

namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
    }
}
