// Stand-in for Unity's GL, Graphics and Gizmos: nothing is drawn, so the calls do nothing.
using System;

namespace UnityEngine
{
    public sealed class GL
    {
        GL()
        {
        }

        public static void LoadIdentity()
        {
        }

        public static void LoadProjectionMatrix(Matrix4x4 mat)
        {
        }
    }

    public sealed class Graphics
    {
        Graphics()
        {
        }

        /// <summary>
        /// dest keeps its old contents, whereas Unity copies source into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
        {
        }
    }

    public sealed class Gizmos
    {
        Gizmos()
        {
        }

        public static Color color { get; set; } = Color.white;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
