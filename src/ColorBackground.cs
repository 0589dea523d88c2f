/*
 * Property attribute carrying a ColorType, whose only value is DebugOnly.
 */
using UnityEngine;

public class ColorBackground : PropertyAttribute
{
    public enum ColorType
    {
        DebugOnly
    }

    public ColorType colorType;

    public ColorBackground(ColorType colorType)
    {
        this.colorType = colorType;
    }
}
