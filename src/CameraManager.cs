using UnityEngine;

public class CameraManager : MonoBehaviour {

	// The camera that watches from the ground, the tower's.
	public enum CameraType { GROUND = (int)TGAircraftFacade.Cameras.tower }

	public GameObject[] order;
	public Camera mainCamera;
	public TGGameCamera gameCamera;
	public AircraftCamera cameraCockpit;
    Vector3 startPosition;
    HUDHidePanels hudHide;
    HUDAbasController hudabas;

    public int previousCamera;

    float timer = 0;

    public static bool AnimationDone = false;
    bool forceToCockpit = true;
    bool LockHide;
    bool Done;
    float WaitTime;

    public void Start() {
        AnimationDone = false;
        for (int i = 0; i < order.Length; i++){
            AircraftCamera camera = order[i].GetComponent<AircraftCamera>();
			camera.index = i;
			camera.init();
		}
		setMainCameraToCameraIndex(2,false);

        startPosition = transform.localPosition;
        // Começa bem longe pra facilitar a animação
        float factor = TGAircraft.aircraft.aircraftInfo.aircraftSize * 3;
        transform.Translate(factor, factor / 2, factor * 1.5f);

        hudHide = FindObjectOfType<HUDHidePanels>();
        hudabas = FindObjectOfType<HUDAbasController>();
        
        for(int i=0 ; i < hudabas.hudCam.Length ; i++) {
            hudabas.hudCam[i].Init();
        }
    }

    private void Update() {
        // Um pouco antes de chegar no fim, inicia o hide da ABAS
        float distance = Vector3.Distance(this.startPosition, this.transform.localPosition);
        if (distance < 20) {
            if (hudHide.isToHide && !LockHide) {
                hudHide.onClick();
            }
            LockHide = true;
        }

        //Force para camera 1: Cockpit
        if ((distance < 2) && forceToCockpit) {
            // Done da animação
            AnimationDone = true;
            forceToCockpit = false;

            // Camera
            setMainCameraToCameraIndex(PlayerPrefs.GetInt("SavedCameraIndex", 1), false);

            // Hud
            for (int i = 0; i < hudabas.hudCam.Length; i++) {
                if (hudabas.hudCam[i].id == PlayerPrefs.GetInt("SavedCameraIndex", 1)) {
                    hudabas.hudCam[i].isOn = true;
                    break;
                }
            }
        }

        // Chegou no destino, finaliza, evitando lerpar muito um valor infimo
        if (distance < 0.01f) {
            enabled = false;
        } else if (!Done) {
            // Animação de posicionar a camera, para bem proxima de cada animação
            transform.localPosition = Vector3.LerpUnclamped(this.transform.localPosition, this.startPosition, timer);
            timer += Time.deltaTime / 1000;
        }

        // Se o jogador interfere com a tela, encerra a animação
        if (HUDClickManager.clickOutsideUI) {
            Done = true;
        }

        // Encerra a animação e volta a camera original
        if (Done) {
            WaitTime += Time.deltaTime;

            if (WaitTime > 0.25f) {
                DoneAnim();
            }
        }
    }

    private void DoneAnim() {
        // Exibe os paineis
        if (hudHide.isToHide && !LockHide) {
            hudHide.onClick();
        }
        LockHide = true;

        // Done da animação
        AnimationDone = true;
        forceToCockpit = false;

        this.transform.localPosition = startPosition;

        // Camera
        setMainCameraToCameraIndex(PlayerPrefs.GetInt("SavedCameraIndex", 1), false);

        // Hud
        for (int i = 0; i < hudabas.hudCam.Length; i++) {
            if (hudabas.hudCam[i].id == PlayerPrefs.GetInt("SavedCameraIndex", 1)) {
                hudabas.hudCam[i].isOn = true;
                break;
            }
        }

        // Mata
        this.enabled = false;
    }

    public void setMainCameraToCameraIndex(int index,bool PlayerChoice=false){

        if(PlayerChoice){
            PlayerPrefs.SetInt("SavedCameraIndex",index);
        }

		previousCamera = index;
		mainCamera.gameObject.transform.parent = order[index].transform;
		mainCamera.transform.localPosition = Vector3.zero;
		mainCamera.transform.localEulerAngles = Vector3.zero;
	
		for(int i = 0;i < order.Length; i++){
			AircraftCamera camera = order[i].GetComponent<AircraftCamera>();
			camera.disable();
			camera.gameObject.SetActive(false);
		}

		for(int i = 0;i < order.Length; i++){
			AircraftCamera camera = order[i].GetComponent<AircraftCamera>();
			if(i == index){
				camera.gameObject.SetActive(true);
				camera.enable();
			}
		}

        if (index == cameraCockpit.index){
			gameCamera.setCameraCabine(true);
		}else{
			gameCamera.setCameraCabine(false);
		}
	}

}
