using UnityEngine;

/// <summary>
/// Effects on Directional Light Source.
/// </summary>
[System.Serializable]
public class TOD_LightParameters
{
    /// <summary>
    /// Refresh interval of the light source position in seconds.
    /// </summary>
    [TOD_Min(0.0f)]
    [Tooltip("Refresh interval of the light source position in seconds.")]
    public float UpdateInterval = 0.0f;

    /// <summary>
    /// Controls how low the light source is allowed to go.
    /// -1 light source can go as low as it wants.
    /// 0 light source will never go below the horizon.
    /// +1 light source will never leave zenith.
    /// </summary>
    [TOD_Range(-1.0f, 1.0f)]
    [Tooltip("Controls how low the light source is allowed to go.\n"+
             " = -1 light source can go as low as it wants.\n"+
             " = 0 light source will never go below the horizon.\n"+
             " = +1 light source will never leave zenith.")]
    public float MinimumHeight = 0.0f;
}
