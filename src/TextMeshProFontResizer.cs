/*
 * Scales a TextMeshPro label and its rect in inverse proportion to a factor, always starting from
 * the size and font size captured in Awake.
 */
using TMPro;
using UnityEngine;

public class TextMeshProFontResizer : MonoBehaviour
{
    private float originalX;
    private float originalY;
    private float originalFontSize;

    private RectTransform myRectTransform;

    private TextMeshProUGUI myText;

    private void Awake()
    {
        myRectTransform = GetComponent<RectTransform>();
        originalX = myRectTransform.sizeDelta.x;
        originalY = myRectTransform.sizeDelta.y;

        myText = GetComponent<TextMeshProUGUI>();
        originalFontSize = myText.fontSize;
    }

    public void SetScale(float scale)
    {
        // Working from the cached originals keeps repeated calls from compounding. Example: scale
        // 2 turns a 200×50 rect with font 36 into 100×25 with font 18. The scale must be nonzero.
        myRectTransform.sizeDelta = new Vector2(originalX / scale, originalY / scale);
        myText.fontSize = originalFontSize * (1f / scale);
    }

    public void Activate(bool activate)
    {
        gameObject.SetActive(activate);
    }
}
