/*
 * Scrolls the horizontal texture offset of a UILineTextureRenderer's material at scrollSpeed per
 * second, wrapping the offset back into -1 to 1 by adding or subtracting 2.
 */
using UnityEngine;

public class FSAnimateOffset : MonoBehaviour
{
    private Material mat;
    private float offset;
    private Vector2 uv;

    [SerializeField]
    private float scrollSpeed = -1;

    // Use this for initialization
    void Start()
    {
        mat = GetComponent<UnityEngine.UI.Extensions.UILineTextureRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        offset += Time.deltaTime * scrollSpeed;
        offset = offset > 1 ? offset - 2 : offset < -1 ? offset += 2 : offset;
        uv = mat.mainTextureOffset;
        uv.x = offset;
        mat.mainTextureOffset = uv;
    }
}
