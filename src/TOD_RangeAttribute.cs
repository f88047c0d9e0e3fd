/*
 * Inspector attribute that carries lower and upper limits for a float field.
 */
using UnityEngine;

public class TOD_RangeAttribute : PropertyAttribute
{
    public float min;
    public float max;

    public TOD_RangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
