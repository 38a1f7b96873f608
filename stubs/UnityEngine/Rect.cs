// Stand-in for Unity's Rect.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        float xValue;
        float yValue;
        float widthValue;
        float heightValue;

        public Rect(float left, float top, float width, float height)
        {
            xValue = left;
            yValue = top;
            widthValue = width;
            heightValue = height;
        }

        public float x { get { return xValue; } set { xValue = value; } }
        public float y { get { return yValue; } set { yValue = value; } }
        public float width { get { return widthValue; } set { widthValue = value; } }
        public float height { get { return heightValue; } set { heightValue = value; } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }
}
