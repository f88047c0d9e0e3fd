/*
 * Resizes this object's sphere trigger to the game camera's far clip distance times multiplier. It
 * checks once per second and stops checking once the radius already matches.
 */
using UnityEngine;

public class TGTerrainSpawnerWithQuality : MonoBehaviour
{

    public float multiplier = 1f;

    SphereCollider sphereCollider;
    Camera gameCamera;

    void Start()
    {
        sphereCollider = GetComponent<SphereCollider>();
        // 1000 is the radius in use until both the camera and the aircraft exist.
        sphereCollider.radius = 1000;
        InvokeRepeating("ChangeRadius", 1.0f, 1.0f);
    }

    private void ChangeRadius()
    {
        if (gameCamera == null)
        {
            TGGameCamera tempGameCamera = FindObjectOfType<TGGameCamera>();
            if (tempGameCamera != null)
            {
                gameCamera = tempGameCamera.gameCamera;
            }
        }

        if (TGAircraft.aircraft != null && gameCamera != null)
        {
            if (Mathf.Abs(sphereCollider.radius - gameCamera.farClipPlane * multiplier) > 0.001f)
            {
                sphereCollider.radius = gameCamera.farClipPlane * multiplier;
            }
            else
            {
                // After this cancellation, later changes to farClipPlane or multiplier are no
                // longer followed.
                CancelInvoke("ChangeRadius");
            }
        }
    }
}
