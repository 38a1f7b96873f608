// Stand-in for Unity's AnimationClip and AudioClip: named assets with no data.
using System;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public AnimationClip()
        {
            name = "";
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
            name = "";
        }
    }
}
