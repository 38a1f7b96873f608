// Stand-in for Unity's Texture, Texture2D and RenderTexture: sizes only, no pixels.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public sealed class RenderTexture : Texture
    {
        internal RenderTexture()
        {
        }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture { width = width, height = height };
        }

        /// <summary>There is no pool to keep it in: the texture is freed, and compares equal to null from then on.</summary>
        public static void ReleaseTemporary(RenderTexture temp)
        {
            temp.destroyed = true;
        }

        public void DiscardContents()
        {
        }
    }
}
