/*
 * At Start, applies sky parameters from a text asset to the assigned sky, falling back to the
 * shared sky instance when none is set.
 */
using UnityEngine;

public class TOD_LoadSkyFromFile : MonoBehaviour
{
    public TOD_Sky sky;

    public TextAsset textAsset;

    protected void Start()
    {
        if (!sky)
        {
            sky = TOD_Sky.Instance;
        }

        if (textAsset)
        {
            sky.LoadParameters(textAsset.text);
        }
    }
}
