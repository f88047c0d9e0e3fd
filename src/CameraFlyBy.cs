/*
 * Fly-by camera mode that detaches from its parent and watches the aircraft from one of five
 * preset offsets, switching to a different random preset every 15 seconds, or every 4 seconds with
 * a closer preset set once the aircraft is dead. While enabled, Update places the camera at the
 * aircraft position plus the current offset, slides it along x by a growing amount and turns it
 * toward the aircraft. enable narrows the game camera's standard field of view to 10 and starts
 * the switching cycle; disable restores the field of view and stops it.
 */
using UnityEngine;

public class CameraFlyBy : AircraftCamera
{
    /// <summary>
    /// Offsets from the aircraft and drift rates, one pair per preset; the Dead arrays are the
    /// closer presets used once the aircraft is destroyed.
    /// </summary>
    private Vector3[] lstPositions = new Vector3[5];
    private float[] lstSpeeds = new float[5];

    private Vector3[] lstPositionsDead = new Vector3[5];
    private float[] lstSpeedsDead = new float[5];

    public Vector3 newPosition = Vector3.zero;
    public float aircraftSize = 0;
    public float speed = 1;
    private float time = 15;
    public Transform oldParent;
    public GameObject aircraft;

    private int indice = 0;
    private float oldFieldOfView;
    private Camera cam;
    private TGGameCamera gameCam;
    private bool isEnable;

    //***** INICIALIZAÇÃO ******//
    public override void init()
    {
        if (alreadyInited()) return;
        oldParent = transform.parent;

        // Looks up the aircraft pivot by name, trying each name in turn until one exists.
        aircraft = GameObject.Find("[PIVOT_CENTER_OF_GRAVITY]");
        if (!aircraft)
            aircraft = GameObject.Find("[PIVOT_CENTER_OF_GRAVITY]001");
        if (!aircraft)
            aircraft = GameObject.Find("[PIVOT_CENTER_OF_GRAVITY]002");
        if (!aircraft)
            aircraft = GameObject.Find("CenterOfMass");

        // Offsets scale by 16 when aircraftSize exceeds 20 and by 6 otherwise, so preset 0 sits at
        // (72, 6, 60) for a small aircraft.
        float aircraftSizeMultiply = aircraftSize > 20 ? 16 : 6;

        lstPositions[0] = new Vector3(12 * aircraftSizeMultiply, 1 * aircraftSizeMultiply, 10 * aircraftSizeMultiply);
        lstPositions[1] = new Vector3(-12 * aircraftSizeMultiply, 2 * aircraftSizeMultiply, -10 * aircraftSizeMultiply);
        lstPositions[2] = new Vector3(12 * aircraftSizeMultiply, 2 * aircraftSizeMultiply, -12 * aircraftSizeMultiply);
        lstPositions[3] = new Vector3(-13 * aircraftSizeMultiply, 1 * aircraftSizeMultiply, 12 * aircraftSizeMultiply);
        lstPositions[4] = new Vector3(13 * aircraftSizeMultiply, 3 * aircraftSizeMultiply, 12 * aircraftSizeMultiply);

        lstSpeeds[0] = 0.1f;
        lstSpeeds[1] = 1f;
        lstSpeeds[2] = -5f;
        lstSpeeds[3] = 1f;
        lstSpeeds[4] = -2f;


        //Despawn
        lstPositionsDead[0] = new Vector3(4 * aircraftSizeMultiply, 1 * aircraftSizeMultiply, 4 * aircraftSizeMultiply);
        lstPositionsDead[1] = new Vector3(-4 * aircraftSizeMultiply, 2 * aircraftSizeMultiply, -4 * aircraftSizeMultiply);
        lstPositionsDead[2] = new Vector3(4 * aircraftSizeMultiply, 2 * aircraftSizeMultiply, -5 * aircraftSizeMultiply);
        lstPositionsDead[3] = new Vector3(-4 * aircraftSizeMultiply, 1 * aircraftSizeMultiply, 5 * aircraftSizeMultiply);
        lstPositionsDead[4] = new Vector3(4 * aircraftSizeMultiply, 3 * aircraftSizeMultiply, 5 * aircraftSizeMultiply);

        lstSpeedsDead[0] = 0.1f;
        lstSpeedsDead[1] = 0.5f;
        lstSpeedsDead[2] = -1f;
        lstSpeedsDead[3] = 0.5f;
        lstSpeedsDead[4] = -1f;

        indice = 0;
        findCamera();
    }

    private void findCamera()
    {
        gameCam = FindObjectOfType(typeof(TGGameCamera)) as TGGameCamera;
        if (gameCam != null)
        { cam = gameCam.GetComponent<Camera>();	}
    }

    private void Update()
    {
        if (TGAircraft.aircraft == null)
        {
            return;
        }

        if (isEnable && TGAircraft.aircraftTransform != null)
        {
            if (TGAircraft.aircraft.destroyAircraft.isAirplaneDead)
            {
                // speed grows by ten times the preset's rate per second and is added only to x, so
                // a rate of 1 drifts the camera 10 units a second; offsets follow world axes, not
                // the aircraft's orientation.
                speed += lstSpeedsDead[indice <= 0 ? 0 : indice] * Time.deltaTime * 10;
                transform.position = new Vector3(
                    TGAircraft.aircraftTransform.position.x + lstPositionsDead[indice].x + speed,
                    TGAircraft.aircraftTransform.position.y + lstPositionsDead[indice].y,
                    TGAircraft.aircraftTransform.position.z + lstPositionsDead[indice].z);

                transform.LookAt(TGAircraft.aircraftTransform);
            }
            else
            {
                speed += lstSpeeds[indice <= 0 ? 0 : indice] * Time.deltaTime * 10;
                transform.position = new Vector3(
                    TGAircraft.aircraftTransform.position.x + lstPositions[indice].x + speed,
                    TGAircraft.aircraftTransform.position.y + lstPositions[indice].y,
                    TGAircraft.aircraftTransform.position.z + lstPositions[indice].z);

                transform.LookAt(TGAircraft.aircraftTransform);
            }
        }
    }

    private void updatePosition()
    {
        int old = indice;

        if (TGAircraft.aircraft.destroyAircraft.isAirplaneDead)
        {
            // Makes up to ten random draws to find a preset other than the current one; if all ten
            // repeat it, the current preset is kept.
            for (int i = 0; i < 10; i++)
            {
                if (old == indice)
                {
                    indice = Random.Range(0, lstPositionsDead.Length);
                    if (indice != old) break;
                }
            }
            // With no parent this is a world position; Update moves it relative to the aircraft on
            // the next frame.
            transform.localPosition = lstPositionsDead[indice];
            speed = 0;
            time = 4;
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                if (old == indice)
                {
                    indice = Random.Range(0, lstPositions.Length);
                    if (indice != old) break;
                }
            }
            transform.localPosition = lstPositions[indice];
            speed = 0;
            time = 15;
        }
        // Reschedules itself, 4 s for dead presets and 15 s otherwise, so switching continues
        // until disable cancels it.
        Invoke("updatePosition", time);
    }

    //***** HABILITAR E DESABILITAR ******//
    public override void enable()
    {
        if (cam == null) findCamera();
        // The previous standard field of view is saved here; disable restores it only when it
        // exceeds 10.
        oldFieldOfView = gameCam.standartFieldOfView;
        gameCam.standartFieldOfView = 10;

        isEnable = true;
        // Because indice is 0 when updatePosition first runs, its draws avoid preset 0, so the
        // first view shown is another preset unless all ten draws land on 0.
        indice = 0;
        transform.parent = null;
        updatePosition();
    }

    public override void disable()
    {
        if (oldFieldOfView > 10)
        {
            if (cam == null) findCamera();
            gameCam.standartFieldOfView = oldFieldOfView;
        }

        indice = -1;
        isEnable = false;
        CancelInvoke("updatePosition");
    }
}
