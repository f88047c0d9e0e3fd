/*
 * Zooms a scrollable UI content by pinch or slider while keeping the point under the fingers or
 * pointer in place. Update first plays an optional zoom-in to 0.8 on SelectedObj. It then reads
 * two-finger pinches into scale, pausing the ScrollRect and slider during a pinch and restoring
 * them otherwise. DoMapScale applies scale to Content, then shifts and clamps anchoredPosition so
 * the content stays within the viewport; the slider is then set to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class FSZoomTree : MonoBehaviour
{
    public RectTransform Content;
    public Slider ZoomSlider;

    /// <summary>
    /// Half of how far the scaled content overhangs the viewport on each axis; anchoredPosition is
    /// clamped to plus or minus these values.
    /// </summary>
    float maxValueX, maxValueY;

    const float worldMapMaxZoom = 1;

    public bool changed;
    public float perspectiveZoomSpeed = 0.05f;
    public float scale = 0.5f;
    float minDistance = 0.17f;
    bool enablezoom = true;
    bool OpenedCity;

    Vector2 TouchPos = Vector2.zero;
    RectTransform myTransform;
    RectTransform canvasTransform;

    public ScrollRect Scroll;

    public bool FadeInZoom;
    public Transform SelectedObj;
    public Image FadeImg;

    void Start()
    {
        myTransform = Scroll.GetComponent<RectTransform>();
        canvasTransform = Scroll.transform.parent.GetComponent<RectTransform>();
        FadeImg.enabled = true;
    }

    /// <summary>
    /// Applies the slider value directly as the Content scale, without the anchoring and clamping
    /// done by DoMapScale.
    /// </summary>
    public void UpdateSize()
    {
        Content.localScale = new Vector3(ZoomSlider.value, ZoomSlider.value, 1f);
    }

    void Update()
    {
        // The fade-in zoom grows scale by 2 per second; from 0.5 this takes about 0.15 s. It then
        // fixes scale at 0.8 and moves Content by minus the object's scaled local position, which
        // brings SelectedObj to the Content anchor point.
        if (FadeInZoom == true)
        {
            if (scale < 0.8f)
            {
                scale += Time.deltaTime * 2;
            }     

            if (scale >= 0.79f)
            {
                scale = 0.8f;
                FadeInZoom = false;
                ZoomSlider.value = 0.8f;
                Content.anchoredPosition = SelectedObj.GetComponent<RectTransform>().localPosition * -scale;
            }
        }

        if (enablezoom && !FadeInZoom)
        {
            if (Input.touchCount == 2)
            {
                // Store both touches.
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                // Changes of half a pixel or less are ignored. Fingers moving from 200 to 180 px
                // apart give a diff of 20 and lower scale by 20 * 0.05 = 1, before the clamp to
                // 0.17 through 1 (or through 15 when OpenedCity is set).
                if (prevTouchDeltaMag - touchDeltaMag > 0.5f || prevTouchDeltaMag - touchDeltaMag < -0.5f)
                {
                    // otherwise change the size to match
                    scale -= deltaMagnitudeDiff * perspectiveZoomSpeed;
                    if (!OpenedCity)
                    {
                        scale = Mathf.Clamp(scale, minDistance, worldMapMaxZoom);
                    }
                    else
                    {
                        scale = Mathf.Clamp(scale, minDistance, 15);
                    }

                    changed = true;
                    Scroll.enabled = false;
                    ZoomSlider.enabled = false;
                    // The midpoint of the two touches is the anchor that DoMapScale keeps still on
                    // mobile.
                    TouchPos = (touchZero.position + touchOne.position) / 2;
                }
            }
            else
            {
                // Any touch count other than two ends the pinch and gives panning and the slider
                // back.
                changed = false;
                Scroll.enabled = true;
                ZoomSlider.enabled = true;
            }
            if (changed == true)
            {
                DoMapScale(Vector3.zero);
                ZoomSlider.value = scale;
            }
        }
    }

    public Vector3 DoMapScale(Vector3 ForcePoint)
    {
        Vector2 pos = Vector2.zero;
        // A zero ForcePoint means no forced anchor: the touch midpoint is used on mobile and the
        // mouse position elsewhere. A forced anchor at the exact origin therefore cannot be
        // requested.
        if (ForcePoint == Vector3.zero)
        {
            if (BrilaNia.isMobilePlatform())
            {
                pos = TouchPos;
            }
            else
            {
                pos = Input.mousePosition;
            }
        }
        else
        {
            pos = ForcePoint;
        }

        // Used as the content's unscaled size on both axes.
        float OriginalWidth = 8392.868f;

        //Distance from content border to mouse position
        var deltaX = pos.x - ((Screen.width - Mathf.Abs(myTransform.offsetMax.x) * canvasTransform.localScale.x) / 2f + Mathf.Abs(myTransform.offsetMin.x) * canvasTransform.localScale.x + Content.anchoredPosition.x * canvasTransform.localScale.x);
        var deltaY = pos.y - ((Screen.height - Mathf.Abs(myTransform.offsetMax.y) * canvasTransform.localScale.y) / 2f + Mathf.Abs(myTransform.offsetMin.y) * canvasTransform.localScale.y + Content.anchoredPosition.y * canvasTransform.localScale.y);

        //Map size
        float ValueToDivideX = (OriginalWidth * Content.localScale.x * canvasTransform.localScale.x);
        float ValueToDivideY = (OriginalWidth * Content.localScale.y * canvasTransform.localScale.y);

        //Distance ratio in the map
        float distanceRatioX = (deltaX / ValueToDivideX * OriginalWidth) * Content.localScale.x;
        float distanceRatioY = (deltaY / ValueToDivideY * OriginalWidth) * Content.localScale.y;

        Content.localScale = new Vector2(scale, scale);

        // The viewport width is the canvas size minus both insets. For example, content 8392.868 *
        // 0.5 = 4196 wide in a 1920 viewport gives a limit of about 1138.
        maxValueX = (OriginalWidth * scale - (canvasTransform.sizeDelta.x - (Mathf.Abs(myTransform.offsetMin.x) + Mathf.Abs(myTransform.offsetMax.x)))) / 2;
        maxValueY = (OriginalWidth * scale - (canvasTransform.sizeDelta.y - (Mathf.Abs(myTransform.offsetMin.y) + Mathf.Abs(myTransform.offsetMax.y)))) / 2;

        // The first term re-reads the pointer offset at the new scale, so the shift is deltaX /
        // canvas scale * (new / old - 1). With canvas scale 1, deltaX 100 and scale going from 0.5
        // to 1, Content moves 100 left, which keeps the point under the pointer still.
        Content.anchoredPosition = new Vector2(Mathf.Clamp(Content.anchoredPosition.x - ((deltaX / ValueToDivideX * OriginalWidth) * Content.localScale.x - distanceRatioX), -maxValueX, maxValueX),
                                               Mathf.Clamp(Content.anchoredPosition.y - ((deltaY / ValueToDivideY * OriginalWidth) * Content.localScale.y - distanceRatioY), -maxValueY, maxValueY));

        // Returns the anchor point that was used, forced or read from input.
        return pos;
    }
}
