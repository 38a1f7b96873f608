// Stand-in for Unity's QualitySettings: the level is only remembered.
using System;

namespace UnityEngine
{
    public sealed class QualitySettings
    {
        // Unity's default set: Fastest, Fast, Simple, Good, Beautiful, Fantastic.
        const int levelCount = 6;
        static int level;

        QualitySettings()
        {
        }

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index)
        {
            level = Math.Max(0, Math.Min(levelCount - 1, index));
        }

        public static int masterTextureLimit { get; set; }
    }
}
