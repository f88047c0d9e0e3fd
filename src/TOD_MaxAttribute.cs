/*
 * Inspector attribute that carries an upper limit for a float field.
 */
using UnityEngine;

public class TOD_MaxAttribute : PropertyAttribute
{
    public float max;

    public TOD_MaxAttribute(float max)
    {
        this.max = max;
    }
}
