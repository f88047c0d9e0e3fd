using UnityEngine;

public class TGMissionCompleteCheck : MonoBehaviour {

    private bool missionEnded;
    
    // Use this for initialization
    void Start () {
        if (TGGameManager.isFsMission)
        {
            this.enabled = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (TGGameManager.isFsMission)
        {
            return;
        }

        if (TGAircraft.aircraft.wheelsManager.isGrounded() && !missionEnded)
            if (other.CompareTag("DESTINATIONAIRPORT"))
            {
                Transform camPos = TGAircraft.aircraft.cameraManager.mainCamera.transform;

                //aqui mudamos de câmera e paramos ela
                TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex(2);
                camPos.SetParent(null, true);
                TGAircraft.aircraft.cameraManager.gameObject.SetActive(false);
                camPos.position = TGAircraft.aircraftTransform.position;
                camPos.rotation = TGAircraft.aircraftTransform.rotation;
                //mudamos ela de posição para ter uma tomada mais agradável
                camPos.Translate(-20, 20, 50, Space.Self);
                camPos.LookAt(TGAircraft.aircraftTransform);
                //***************

                //adicionando a animação da camera
                camPos.gameObject.AddComponent <FSCameraLookAt>();
                //*********************

                //Esse script está adicionado no cockpit. Ele efetua o fechamento ou abertura do cockpit
                HUDHidePanels hideCockpitModel = FindObjectOfType<HUDHidePanels>();
                if (!hideCockpitModel.isToHide)
                {
                    hideCockpitModel.onClick();
                }
                TGAircraftFacade.setMissionComplete();
                missionEnded = true;
            }
    }

}
