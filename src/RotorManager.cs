/*
 * Spins the rotor visuals at a rate taken from the parent ChopperController's PropellerRPM. Every
 * 0.1 s it also cross-fades each child RotorScript's fast and slow meshes by alpha, which needs
 * two materials on each renderer.
 */
using UnityEngine;

public class RotorManager : MonoBehaviour {

    private RotorScript[] lst;
    private ChopperController chopper;
    public GameObject mainRotorCenter;

    private float rpm;

	// Use this for initialization
	void Start () {
        lst = GetComponentsInChildren<RotorScript>();
        chopper = transform.parent.GetComponent<ChopperController>();
        InvokeRepeating("updatePas",0.1f,0.1f);
	}
	
	// Update is called once per frame
	void Update () {
        if (chopper == null)
            return;

        rpm = chopper.PropellerRPM * (1f);
        // RPM 60 at 0.02 s frames turns 24 degrees per frame, about this object's y axis and the
        // rotor centre's z axis.
        float a = rpm * Time.deltaTime * 20;
        transform.Rotate(0, a, 0);
        mainRotorCenter.transform.Rotate(0,0,a);
        
	}
    private void updatePas()
    {
        string s = RotorScript.propertyName;
        for (int i = 0; i < lst.Length; i++)
        {
            Color c1 = lst[i].fast.materials[0].GetColor(s);
            Color c2 = lst[i].fast.materials[1].GetColor(s);
            // Alpha is RPM over 200, so fast meshes reach 0.3 at 60 RPM and 0.5 at 100, while slow
            // meshes use 1 - 2a, giving 0.4 and 0.
            float  a = rpm * 2.55f/255f / 2f ;
            c1.a = a;
            c2.a = c1.a;
            lst[i].fast.materials[0].SetColor(s,c1);
            lst[i].fast.materials[1].SetColor(s, c2);

            c1 = lst[i].slow.materials[0].GetColor(s);
            c2 = lst[i].slow.materials[1].GetColor(s);
            c1.a = Mathf.Lerp(1,0,a*2);
            c2.a = c1.a;
            lst[i].slow.materials[0].SetColor(s, c1);
            lst[i].slow.materials[1].SetColor(s, c2);
        }
    }
}
