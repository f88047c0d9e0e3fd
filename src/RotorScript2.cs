/*
 * Single-renderer rotor flicker: tints the fast renderer's two materials at start, then can hide
 * it for 0.05 s at random 0.5 to 3 s intervals.
 */
using UnityEngine;

public class RotorScript2 : MonoBehaviour {

    public MeshRenderer  fast;

    public Color mainColor;
    public Color stripeColor;

    private bool can;

    public float factor = 1;
    // Use this for initialization
    void Start()
    {
       // Multiplying a Color by 0.4 scales alpha as well, so alpha 1 becomes 0.4.
       fast.materials[0].SetColor("_TintColor", mainColor*0.4f);
       fast.materials[1].SetColor("_TintColor", stripeColor*0.4f);
    }

    private void piscar()
    {
        fast.enabled = false;
        Invoke("volta", 0.05f);
    }
    private void volta()
    {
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
            fast.enabled = true;
            can = false;
        }
    }
}
