using UnityEngine;

/// <summary>
/// Effects on Ambient Light.
/// </summary>
[System.Serializable]
public class TOD_AmbientParameters
{
    /// <summary>
    /// Controls the ambient light mode.
    /// 0 Disable all ambient light modifications.
    /// 1 Ambient light is based on sky shading color.
    /// 2 Ambient light is synchronized spherical harmonics.
    /// </summary>
    [Tooltip("Ambient light mode.")]
    public TOD_AmbientType Mode = TOD_AmbientType.Color;

    /// <summary>
    /// Saturation of the ambient light.
    /// </summary>
    [TOD_Min(0.0f)]
    [Tooltip("Saturation of the ambient light.")]
    public float Saturation = 1.0f;

    /// <summary>
    /// Refresh interval of the ambient light probe in seconds.
    /// </summary>
    [TOD_Min(0.0f)]
    [Tooltip("Refresh interval of the ambient light probe in seconds.")]
    public float UpdateInterval = 1.0f;
}
