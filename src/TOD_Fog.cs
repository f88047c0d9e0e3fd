/*
 * Draws linear fog as a full-screen image effect, taking the sky colour from a reflection probe's
 * cubemap. UpdateComponents gathers the probe, camera and material, and SetConfig then writes the
 * fog range and keywords to the material. Below quality level 4 the built-in linear fog is used
 * instead and the component turns itself off. Each frame the camera's corner rays are rebuilt and
 * sent along with a screen quad.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TOD_Fog : MonoBehaviour
{
    public bool _useRadialDistance = true;
    public float _startDistance;

    /// <summary>
    /// Replaced in UpdateFogValues by 0.9275 of the camera's far clip, so a far clip of 1000 gives
    /// 927.5.
    /// </summary>
    private float _endDistance = 4500.0f;

    public TOD_Camera todCamera;
    public ReflectionProbe _probe;
    public Material _material;

    Vector3 v_tl, v_tr, v_br, v_bl;
    float v_s;

    public Camera cam;
    public Transform camtr;

    private float camNear;
    private float camFar;

    private float invDiff;
    private float tanHalfFov;

    Vector3 toRight;
    Vector3 toTop;

    private bool renderEnabled;

    /// <summary>
    /// Set once the probe's cubemap is bound to the material; until then every render tries to bind
    /// it again.
    /// </summary>
    private bool AllVariabledOk;

    private void Start()
    {
        UpdateComponents();
    }

    private void OnEnable()
    {
        UpdateComponents();
    }

    /// <summary>
    /// Fills each missing reference, in the order probe, camera, material; until all are present,
    /// OnRenderImage calls it again.
    /// </summary>
    public void UpdateComponents()
    {
        if (_probe == null)
        {
            _probe = GameObject.Find("SkyDome-ReflectionProbe").GetComponent<TOD_ReflectionProbe>().probe;
        }
        if (todCamera == null)
        {
            todCamera = FindObjectOfType<TOD_Camera>();
        }
        if (_material == null)
        {
            _material = Resources.Load("Fog") as Material;
        }

        if (todCamera != null)
        {
            todCamera.UpdateComponents();
        }
        FindObjectOfType<TOD_RainManager>().UpdateComponents(GetComponent<Transform>());

        if (_material != null && todCamera != null && _probe != null && todCamera.cameraComponent != null)
        {
            SetConfig();
        }

    }

    public void SetConfig()
    {
        if (_material != null && todCamera != null && _probe != null && todCamera.cameraComponent != null)
        {
            _material.hideFlags = HideFlags.None;
            _material.EnableKeyword("USE_SKYBOX");

            cam = todCamera.cameraComponent;
            cam.depthTextureMode |= DepthTextureMode.Depth;
            camtr = cam.transform;

            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogStartDistance = _startDistance;
            RenderSettings.fogEndDistance = _endDistance;
            RenderSettings.fog = false;

            UpdateFogValues();

            renderEnabled = true;
            // Quality levels 0 to 3 use built-in fog and disable this component, which also runs
            // OnDisable.
            if (QualitySettings.GetQualityLevel() < 4)
            {
                EnableUnityFog();
                enabled = false;
                renderEnabled = false;
            }
        }
    }

    private void EnableUnityFog()
    {
        RenderSettings.fogMode = FogMode.Linear;

        RenderSettings.fogStartDistance = _startDistance;
        RenderSettings.fogEndDistance = _endDistance;
        RenderSettings.fog = true;
    }

    private void OnDisable()
    {
        EnableUnityFog();
    }

    void UpdateFogValues()
    {
        camNear = cam.nearClipPlane;
        camFar = cam.farClipPlane;
        _endDistance = camFar * 0.9275f;

        _material.SetFloat("_DistanceOffset", _startDistance);

        if (_useRadialDistance)
        {
            _material.EnableKeyword("RADIAL_DIST");
        }
        else
        {
            _material.DisableKeyword("RADIAL_DIST");
        }

        // Gradient and offset make distance times gradient plus offset run from 1 at start to 0 at
        // end; start 0 and end 927.5 give about -0.00108 and 1. Max keeps the divisor positive.
        invDiff = 1.0f / Mathf.Max(_endDistance - _startDistance, 1.0e-6f);
        _material.SetFloat("_LinearGrad", -invDiff);
        _material.SetFloat("_LinearOffs", _endDistance * invDiff);

        _material.DisableKeyword("FOG_EXP");
        _material.DisableKeyword("FOG_EXP2");

        if (_probe != null && _probe.texture != null)
        {
            _material.SetTexture("_SkyCubemap", _probe.texture);
            AllVariabledOk = true;
        }
        // This tangent is used every frame to size the near-plane rectangle.
        tanHalfFov = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2f);
    }

    [ImageEffectOpaque]
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Until SetConfig has turned rendering on, each frame retries setup instead of drawing.
        if (!renderEnabled)
        {
            UpdateComponents();
            return;
        }

        if (!AllVariabledOk)
        {
            _material.SetTexture("_SkyCubemap", _probe.texture);
            if (_probe.texture != null)
            {
                AllVariabledOk = true;
            }
        }

        // These are the half-width and half-height of the near-plane rectangle: near 0.3, a 60°
        // field of view and aspect 16/9 give about 0.308 and 0.173.
        toRight = camtr.right * camNear * tanHalfFov * cam.aspect;
        toTop = camtr.up * camNear * tanHalfFov;

        v_tl = (camtr.forward * camNear - toRight + toTop);
        v_tr = (camtr.forward * camNear + toRight + toTop);
        v_br = (camtr.forward * camNear + toRight - toTop);
        v_bl = (camtr.forward * camNear - toRight - toTop);
        // Scaling the near-corner length by far/near makes each normalized corner direction times
        // v_s reach the matching far-plane corner.
        v_s = (v_tl.magnitude * camFar / camNear);

        RenderTexture.active = destination;

        _material.SetTexture("_MainTex", source);

        _material.SetPass(0);

        GL.PushMatrix();
        GL.LoadOrtho(); // Note: z value of vertices don't make a difference because we are using ortho projection

        GL.Begin(GL.QUADS);

        GL.MultiTexCoord2(0, 0.0f, 0.0f);
        GL.MultiTexCoord(1, v_bl.normalized * v_s);
        GL.Vertex3(0.0f, 0.0f, 0.1f); // BL

        GL.MultiTexCoord2(0, 1.0f, 0.0f);
        GL.MultiTexCoord(1, v_br.normalized * v_s);
        GL.Vertex3(1.0f, 0.0f, 0.1f); // BR

        GL.MultiTexCoord2(0, 1.0f, 1.0f);
        GL.MultiTexCoord(1, v_tr.normalized * v_s);
        GL.Vertex3(1.0f, 1.0f, 0.1f); // TR

        GL.MultiTexCoord2(0, 0.0f, 1.0f);
        GL.MultiTexCoord(1, v_tl.normalized * v_s);
        GL.Vertex3(0.0f, 1.0f, 0.1f); // TL

        GL.End();
        GL.PopMatrix();
    }
}
