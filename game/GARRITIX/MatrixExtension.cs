/*
 * Extension helpers that read per-axis scale and the 3x3 determinant from a Matrix4x4.
 */
using UnityEngine;

namespace GARRITIX
{
    public static class MatrixExtension
    {
        public static Vector3 GetScale(this Matrix4x4 mat)
        {
            // Each component is the length of one column of the upper 3x3 block (the scaled axis),
            // so a column (0, 3, 4) gives 5.
            return new Vector3(Vector3.Magnitude(new Vector3(mat.m00, mat.m10, mat.m20)),
                       Vector3.Magnitude(new Vector3(mat.m01, mat.m11, mat.m21)), Vector3.Magnitude(new Vector3(mat.m02, mat.m12, mat.m22)));
        }

        public static float GetDeterminant(this Matrix4x4 mat)
        {
            return mat.m00 * mat.m11 * mat.m22 + mat.m01 * mat.m12 * mat.m20 + mat.m02 * mat.m10 * mat.m21 - mat.m02 * mat.m11 * mat.m20 - mat.m01 * mat.m10 * mat.m22 - mat.m00 * mat.m12 * mat.m21;
        }
    }
}
