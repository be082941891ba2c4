using UnityEngine;
using System;
using UnityEngine.UI;
using System.Globalization;

public class UniversalFunc
{

    /// <summary>
    /// The range is inclusive, and the bounds may be given in either order.
    /// </summary>
    public static bool isBeetween(float param, float a, float b)
    {
        return (param <= a && param >= b) || (param >= a && param <= b);
    }

    public static bool isExist(Transform transform, Transform[] list)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Length; i++)
        {
            if (transform == list[i])
                return true;
        }
        return false;
    }

    public static bool isExist(string str, string[] strs)
    {
        if (strs == null) return false;
        for (int i = 0; i < strs.Length; i++)
        {
            if (str.Equals(strs[i]))
                return true;
        }
        return false;
    }


    /// <summary>
    /// The angle is measured counterclockwise from +x, plus offset, and the rotation is about z.
    /// For example, (0,1) with offset -90 gives no rotation.
    /// </summary>
    public static Quaternion vector2toQuaternion(Vector2 vector, float offset)
    {
        float angle = offset + Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
        return Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /// <summary>
    /// With repeat, the value is wrapped into [min,max] by adding or subtracting the span, so
    /// clamp(370, 0, 360, true) gives 10. Without repeat, it is clamped to the nearest bound. An
    /// equal min and max returns bound1.
    /// </summary>
    public static float clamp(float param, float bound1, float bound2, bool repeat)
    {
        float result = param;
        float min = System.Math.Min(bound1, bound2);
        float max = System.Math.Max(bound1, bound2);
        float bound = max - min;
        if (bound == 0) return bound1;		// Hack: if a speed is 0, the speed in the reverse direction breaks using Repeat

        if (repeat)
        {
            while (result < min)
            {
                result += bound;
            }
            while (result > max)
            {
                result -= bound;
            }
        }
        else
        {
            if (result < min)
                result = min;
            else if (result > max)
                result = max;
        }

        return result;
    }

    public static Vector2 moveTo(Vector2 start, Vector2 end, float movesize)
    {
        // Steps toward end by movesize. If end is that close or closer, it returns end exactly, so
        // it never overshoots.
        float distance = Vector2.Distance(start, end);
        if (distance <= movesize)
            return new Vector2(end.x, end.y);
        else
            return Vector2.Lerp(start, end, movesize / distance);
    }

    public static int laydau(float param)
    {
        // Zero counts as positive and returns +1.
        return (param >= 0 ? +1 : -1);
    }

    //--------------------------------------

    public static Color parseColor(string hexstring, Color defaultColor)
    {
        // A leading "#" and then a leading "0x" are stripped. What is left must be RRGGBB or
        // RRGGBBAA, and alpha is 255 when it is missing. For example, "#FF8000" gives 255, 128, 0,
        // 255.
        if (hexstring == null)
            return defaultColor;

        if (hexstring.StartsWith("#"))
            hexstring = hexstring.Substring(1);
        if (hexstring.StartsWith("0x"))
            hexstring = hexstring.Substring(2);
        if (hexstring.Length != 6 && hexstring.Length != 8)
            return defaultColor;
        byte r = byte.Parse(hexstring.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hexstring.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hexstring.Substring(4, 2), NumberStyles.HexNumber);
        byte a = (hexstring.Length == 8) ? byte.Parse(hexstring.Substring(6, 2), NumberStyles.HexNumber) : (byte)0xff;

        return new Color32(r, g, b, a);
    }

    public static Color parseColor(string hexstring)
    {
        // The fallback colour is opaque white.
        return parseColor(hexstring, new Color(1, 1, 1, 1));
    }


    public static float vector2ToAngle(Vector2 p_vector2)
    {
        // Atan2(x, y) measures clockwise from +y, and the x<0 branch maps it into the range 180 to
        // 360. Then 90 minus that value gives counterclockwise degrees from +x in [0,360). Traced:
        // (1,0) gives 0, (0,1) gives 90, (-1,0) gives 180 and (0,-1) gives 270.
        float angle;
        if (p_vector2.x < 0)
        {
            angle = 360 - Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg * -1;
        }
        else
        {
            angle = Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg;
        }
        angle -= 90; angle = -angle;
        if (angle >= 360) angle -= 360;
        if (angle < 0) angle += 360;
        return angle;
    }
}
