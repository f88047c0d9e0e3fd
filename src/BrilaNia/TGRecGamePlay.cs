/*
 * Holds the UI objects for a gameplay-recording overlay: Start hides the canvas and both stop
 * buttons, and each recording query returns false.
 */
using UnityEngine;
using System.Xml.Serialization;

public class TGRecGamePlay : MonoBehaviour
{

    /// <summary>
    /// Numbered 0 to 7 going counterclockwise around the screen edge, starting at the top-left
    /// corner.
    /// </summary>
    public enum TGRecGamePlayPosition
    {
        TOP_LEFT = 0,
        MIDDLE_LEFT = 1,
        BOTTOM_LEFT = 2,
        BOTTOM_CENTER = 3,
        BOTTOM_RIGHT = 4,
        MIDDLE_RIGHT = 5,
        TOP_RIGHT = 6,
        TOP_CENTER = 7
    }

    public GameObject recGamePlayCanvas;

    public GameObject imageBlinkFaceCam, imageBlinkScreenOnly;
    public GameObject stopButtonFaceCam, stopButtonScreenOnly;


    // Use this for initialization
    void Start()
    {
        recGamePlayCanvas.SetActive(false);
        stopButtonFaceCam.SetActive(false);
        stopButtonScreenOnly.SetActive(false);
        
    }

    /// <summary>
    /// The position argument is not read.
    /// </summary>
    public void ShowRecGamePlay( TGRecGamePlayPosition position = TGRecGamePlayPosition.TOP_LEFT)
    {
        StartRecording();

    }
    bool ShowCamPreview()
    {
        return false;
    }
    public bool RecordingAvailable()
    {
        return false;
    }
    void StartRecording()
    {

    }
    public bool IsRecording()
    {
        return false;
    }

    public void StopRecording()
    {
        // Stopping shows the banner ad again through BrilaNia.Ads.
        BrilaNia.Ads.ShowBanner();

    }
    private float count;
    // Update is called once per frame
    void Update()
    {
        // Accumulates seconds since the component started and is never reset.
        count += Time.deltaTime;
        if (count > 3f)
        {
        }
    }

}
