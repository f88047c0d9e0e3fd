/*
 * Scrolls a RawImage's uvRect horizontally at scrollSpeed per second and wraps x into -1 to 1. It
 * pauses for Delay seconds whenever the offset is below -0.95, and disables itself if no image is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class FSAnimateOffsetCertificate : MonoBehaviour
{
    public RawImage image;
    private float offset;
    private Rect uv;
    private const float Delay = 1.5f;
    private float timer;
    public float scrollSpeed = 0.5f;
    // Use this for initialization
    void Start()
    {
        if (image == null)
            enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        //wait someseconds to change scroll direction
        if (offset < -0.95f)
        {
            timer += Time.deltaTime;
            if (timer > Delay)
            {
                timer = 0;
            }
            else
            {
                // Returning skips the offset update, so scrolling stays frozen until the timer
                // passes 1.5 seconds.
                return;
            }
        }

        offset += Time.deltaTime * scrollSpeed;
        offset = offset > 1 ? offset - 2 : offset < -1 ? offset += 2 : offset;
        uv = image.uvRect;
        uv.x = offset;
        image.uvRect = uv;
    }
}
