/*
 * Shows a renderer only while the sky reports night, checking at Start and again every frame, with
 * no fade.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class TOD_RenderAtNight : MonoBehaviour
{
    private Renderer rendererComponent;

    protected void Start()
    {
        rendererComponent = GetComponent<Renderer>();
        rendererComponent.enabled = TOD_Sky.Instance.IsNight;
    }

    protected void Update()
    {
        rendererComponent.enabled = TOD_Sky.Instance.IsNight;
    }
}
