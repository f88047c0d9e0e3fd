/*
 * Holds a rotor's slow and fast blade renderers and sets the colors of their two materials at
 * start. While canPiscar(true) is in effect, it can flicker both renderers off for 0.05 s at
 * random gaps of 0.5 to 3 s.
 */
using UnityEngine;

public class RotorScript : MonoBehaviour
{
    public MeshRenderer slow;
    public MeshRenderer fast;

    public Color mainColor;
    public Color stripeColor;

    private bool can;

    public float factor = 1;
    /// <summary>
    /// Shared with RotorManager, which rewrites the alpha of this same color property.
    /// </summary>
    public static string propertyName = "_Color";
    // Use this for initialization
    void Start()
    {
        ChangeColor();
    }

    public void ChangeColor()
    {
        // When a RotorManager drives this rotor, it overwrites these alphas from RPM on each
        // update.
        mainColor.a = 0.65f;
        stripeColor.a =  0.55f;
        slow.materials[0].SetColor(propertyName, mainColor);
        slow.materials[1].SetColor(propertyName, stripeColor);
        fast.materials[0].SetColor(propertyName, mainColor);
        fast.materials[1].SetColor(propertyName, stripeColor);
    }

    private void piscar()
    {
        slow.enabled = false;
        fast.enabled = false;
        Invoke("volta", 0.05f);
    }
    private void volta()
    {
        slow.enabled = true;
        fast.enabled = true;
        if (can)
        {
            Invoke("piscar", Random.Range(0.5f, 3f));
        }
    }
    public void canPiscar(bool status)
    {
        if (status)
        {
            can = true;
            Invoke("piscar", Random.Range(0.5f, 3f));
        }
        else
        {
            slow.enabled = true;
            fast.enabled = true;
            can = false;
        }
    }
}
