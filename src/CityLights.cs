/*
 * Holds the city-light material, the HDR amber and white colours and the spacing value for the
 * Inspector. It defines no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class CityLights : MonoBehaviour 
{
    public Material omnidirectionalCityLightsMat;
    [ColorUsageAttribute(true, true, 0.0f, 8.0f, 0.125f, 3.0f)]
    public Color amberColor;
    [ColorUsageAttribute(true, true, 0.0f, 8.0f, 0.125f, 3.0f)]
    public Color whiteColor;

    public float spacing = 30;	
}
