/*
 * Extension methods that change one component of a Transform's position, local position, local
 * scale or local Euler angles. Each copies the Vector3 out, sets that one axis and assigns the
 * whole vector back, because the property returns a copy.
 */
using UnityEngine;

/// <summary>
/// Sets one axis of a transform.
/// </summary>
public static class DateSetting
{
    public static void SetPositionZ(this Transform t, float z)
    {
        Vector3 v = t.position;
        v.z = z;
        t.position = v;
    }

    public static void SetLocalPositionZ(this Transform t, float z)
    {
        Vector3 v = t.localPosition;
        v.z = z;
        t.localPosition = v;
    }

    public static void SetLocalScaleY(this Transform t, float y)
    {
        Vector3 v = t.localScale;
        v.y = y;
        t.localScale = v;
    }

    public static void SetLocalEulerAnglesZ(this Transform t, float z)
    {
        Vector3 v = t.localEulerAngles;
        v.z = z;
        t.localEulerAngles = v;
    }
}
