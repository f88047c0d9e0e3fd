using UnityEngine;

/// <summary>
/// Effects on Fog.
/// </summary>
[System.Serializable]
public class TOD_FogParameters
{
    /// <summary>
    /// Controls the fog color mode.
    /// 0 Disable all fog color modifications.
    /// 1 Fog color is equal to sky zenith color.
    /// 2 Fog color is equal to sky horizon color.
    /// 3 Fog color is equal to sky average color.
    /// </summary>
    [Tooltip("Fog color mode.")]
    public TOD_FogType Mode = TOD_FogType.Color;

    /// <summary>
    /// Fog color sampling height.
    /// 0 fog is atmosphere color at horizon.
    /// 1 fog is atmosphere color at zenith.
    /// </summary>
    [TOD_Range(0.0f, 1.0f)]
    [Tooltip("Fog color sampling height.\n" +
             " = 0 fog is atmosphere color at horizon.\n" +
             " = 1 fog is atmosphere color at zenith.")]
    public float HeightBias = 0.0f;
}
