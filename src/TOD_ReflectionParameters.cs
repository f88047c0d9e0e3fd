using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Effects on Reflection Probes.
/// </summary>
[System.Serializable]
public class TOD_ReflectionParameters
{
    /// <summary>
    /// Reflection probe mode.
    /// </summary>
    [Tooltip("Reflection probe mode.")]
    public TOD_ReflectionType Mode;

    /// <summary>
    /// Time slicing behaviour to spread out rendering cost over multiple frames.
    /// </summary>
    [Tooltip("Time slicing behaviour to spread out rendering cost over multiple frames.")]
    public ReflectionProbeTimeSlicingMode TimeSlicing;
    
    /// <summary>
    /// Clear flags to use for the reflection.
    /// </summary>
    [Tooltip("Clear flags to use for the reflection.")]
    public ReflectionProbeClearFlags ClearFlags = ReflectionProbeClearFlags.Skybox;

    /// <summary>
    /// Layers to include in the reflection.
    /// </summary>
    [Tooltip("Layers to include in the reflection.")]
    public LayerMask CullingMask = 0;

    /// <summary>
    /// Refresh interval of the reflection cubemap in seconds.
    /// </summary>
    [TOD_Min(0.0f)]
    [Tooltip("Refresh interval of the reflection cubemap in seconds.")]
    public float UpdateInterval = 1.0f;
}
