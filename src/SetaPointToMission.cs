/*
 * Rotates a screen arrow so it points from the arrow's position toward the toLook target as
 * projected by the game camera; nothing runs until aircraftOnScene has found the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetaPointToMission : TGAircraftDependency {

    public Transform toLook;
    public RectTransform rectArrow;
    public CanvasScaler canvasScaler;
    bool execute;
    Camera gameCamera = null;
    float w, h;
    public override void aircraftOnScene()
    {
        execute = true;
        TGGameCamera cam = FindObjectOfType<TGGameCamera>();
        gameCamera = cam.gameCamera;
        // Ratios from the canvas reference resolution to the real screen, used to turn canvas
        // positions into pixels.
        w = Screen.width / canvasScaler.referenceResolution.x;
        h = Screen.height / canvasScaler.referenceResolution.y;
    }

    void Update()
    {
        if (!execute || toLook == null)
            return;
        Vector3 playerRadar = new Vector3((canvasScaler.referenceResolution.x/2f)*w,rectArrow.anchoredPosition.y*h,0); 
        Vector3 pointToLook = gameCamera.WorldToScreenPoint(toLook.position);

        float a = Mathf.Atan2((playerRadar.y-pointToLook.y), (playerRadar.x - pointToLook.x)) * Mathf.Rad2Deg + 90;
        Vector3 rotatePointer = rectArrow.localEulerAngles;
        // Points behind the camera project mirrored, so the angle is turned 180 degrees for them.
        rotatePointer.z = pointToLook.z < 0 ? (a-180) : a;
        rectArrow.localEulerAngles = rotatePointer;
    }

}
