/*
 * Cross-fades a solid propeller mesh with blurred spin meshes as the turbine speeds up. Start
 * takes per-renderer material copies, moves the spin meshes to this object's parent and runs
 * changeFade every 0.1 s. LateUpdate keeps the spin meshes rolled with the aircraft, plus a slow
 * wobble.
 */
#pragma warning disable 0219

using UnityEngine;
using UnityEngine.UI;

public class HeliceChangeFade : MonoBehaviour {

    public MeshRenderer renderHelice;
    public MeshRenderer[] renderSpin;

    private TGTurbineManager turbineManager;
    private Material matHelice;
    private Material[] matSpin;

    private Vector3 desloc;
    private float rotZPlus = 0;
    private float rotSpeed = 0.05f;
    private bool rotSubindo = true;

    void Start() {
        turbineManager = GetComponent<TGTurbineManager>();

        matHelice = renderHelice.material;
        matSpin = new Material[renderSpin.Length];

        for (int i = 0; i < renderSpin.Length; i++) {
            matSpin[i] = renderSpin[i].material;
            renderSpin[i].transform.parent = gameObject.transform.parent;
        }

        InvokeRepeating("changeFade", 0.1f, 0.1f);
    }

    void changeFade() {
        Color cHelice = matHelice.color;
        Color cSpin = matSpin[0].color;

        float per3 = 0.5f;
        float flagInicio = turbineManager.axisRotating.z >= per3 ? 1 : 0;
        // Below 0.5 the flag zeroes the fade and the blade stays opaque; at 0.75 the factor is
        // 0.5, giving blade alpha 0.55 and spin alpha 0.45, and at 1 it gives 0.1 and 0.9.
        float porcentagem = (turbineManager.axisRotating.z - per3) / (1 - per3);

        cHelice.a = 1 - (flagInicio * porcentagem * 0.9f);
        cSpin.a = flagInicio * porcentagem * 0.9f;

        matHelice.color = cHelice;

        for (int i = 0; i < renderSpin.Length; i++)
            matSpin[i].color = cSpin;
    }

    void LateUpdate() {
        for (int i = 0; i < renderSpin.Length; i++) {
            desloc = renderSpin[i].transform.localEulerAngles;
            desloc.z = TGAircraft.aircraftTransform.eulerAngles.z + rotZPlus;

            renderSpin[i].transform.localEulerAngles = desloc;
        }

        // The offset moves 0.05 degrees per frame and turns back once it passes 30 or -30.
        rotZPlus = rotSubindo ? rotZPlus + rotSpeed : rotZPlus - rotSpeed;
        rotSubindo = rotSubindo ? (rotZPlus > 30 ? false : rotSubindo) : (rotZPlus < -30 ? true : rotSubindo);

    }

}
