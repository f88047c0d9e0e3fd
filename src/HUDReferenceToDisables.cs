/*
 * Groups inspector references to several HUD controls and objects in one component; it has no
 * behaviour.
 */
using UnityEngine;

public class HUDReferenceToDisables : MonoBehaviour
{
    public HUDThrottle hudThrottle;
    public HUDFlaps hudFlaps;
    public HUDGear hudGear;
    public HUDSpoiler hudSpoiler;
    public HUDFadeOut hudFadeOut;
    public TGEngineStarter engineStarter;
    public GameObject FireMissileBtn;
    public GameObject FixedHint;
}
