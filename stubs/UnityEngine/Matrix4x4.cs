// Stand-in for Unity's Matrix4x4: nothing is rendered here, so a projection matrix is only passed on.
using System;

namespace UnityEngine
{
    public struct Matrix4x4
    {
        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            return new Matrix4x4();
        }
    }
}
