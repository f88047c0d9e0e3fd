/*
 * Cockpit camera mode that swaps the aircraft's exterior and cabin meshes and shortens the game
 * camera's near clip plane while active. init captures the low-cabin scale once and shows exterior
 * meshes; enable switches to the cockpit set, refreshes engine audio, centers MouseLook and stores
 * the near plane; disable restores both.
 */
using UnityEngine;

public class CameraCockpit: AircraftCamera
{
    [HideInInspector]
    public Vector3 firstCabineLowScale = Vector3.zero;
    private float nearBKP = -1;

    //***** INICIALIZAÇÃO ******//
    public override void init()
    {
        if (alreadyInited()) return;
        firstCabineLowScale = TGAircraft.aircraft.aircraftCreator.cabineLow.transform.localScale;
        enableAvioesMeshes(true);
    }

    private void enableAvioesMeshes(bool enable)
    {
        TGAircraft.aircraft.aircraftCreator.cabine.SetActive(!enable);
        TGAircraft.aircraft.aircraftCreator.cabineOpacity.SetActive(!enable);

        // Cessna, WW2 and Fighter types keep the exterior airplane and opacity meshes visible in
        // both modes and hide only the pilot in the cockpit; other types hide those meshes in the
        // cockpit.
        if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna
            || TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2
            || TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
        {
            TGAircraft.aircraft.aircraftCreator.opacity.SetActive(true);
            TGAircraft.aircraft.aircraftCreator.airplane.SetActive(true);
            TGHidePilot.hidePilot(!enable);
        }
        else
        {
            TGAircraft.aircraft.aircraftCreator.airplane.SetActive(enable);
            TGAircraft.aircraft.aircraftCreator.opacity.SetActive(enable);
        }

        // Besides setting the static cockpit flag, this shrinks cabineLow to zero scale in the
        // cockpit and restores the captured scale otherwise.
        TGAircraftFacade.isCockpitCamera = !enable;
        TGAircraft.aircraft.aircraftCreator.cabineLow.transform.localScale = enable == false ? Vector3.zero : firstCabineLowScale;
    }

    //***** HABILITAR E DESABILITAR ******//
    public override void enable()
    {
        TGGameCamera.isCameraCockpit = true;
        TGAircraft.aircraft.engineManager.GetComponent<TGPlaneSoundControl>().updateAudios();
        GetComponent<MouseLook>().centerView();
        enableAvioesMeshes(false);

        TGGameCamera gameCamera = FindObjectOfType(typeof(TGGameCamera)) as TGGameCamera;
        if (gameCamera != null)
        {
            nearBKP = gameCamera.GetComponent<Camera>().nearClipPlane;
            gameCamera.GetComponent<Camera>().nearClipPlane = 0.1f;
        }
    }

    public override void disable()
    {
        TGGameCamera.isCameraCockpit = false;
        enableAvioesMeshes(true);

        TGGameCamera gameCamera = FindObjectOfType(typeof(TGGameCamera)) as TGGameCamera;

        // nearBKP stays -1 until enable stores a value, so disable before enable leaves the near
        // plane untouched.
        if (gameCamera != null && nearBKP >= 0)
        {
            gameCamera.GetComponent<Camera>().nearClipPlane = nearBKP;
        }
    }
}
