// Stand-in for Unity's Time: a fixed 1/30 s a frame, scaled by timeScale.
namespace UnityEngine
{
    public sealed class Time
    {
        internal const float frameLength = 1f / 30f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = frameLength * timeScale;
            time += deltaTime;
            // Unlike Unity's wall-clock value, this grows one fixed frame per Advance.
            realtimeSinceStartup += frameLength;
        }
    }
}
