/*
 * Return copies with y, or x, replaced by the argument, which defaults to 0.
 */
using UnityEngine;

public static class VectorExtensions
{
    public static Vector3 XZ(this Vector3 v, float y = 0)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 YZ(this Vector3 v, float x = 0)
    {
        return new Vector3(x, v.y, v.z);
    }
}
