/*
 * Certificate screen: stays locked until the FSMissionsDone preference is 1, then shows an effect
 * and lets the player open a certificate filled with their name and avatar from BrilaNia.Social.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class FSCertificate : MonoBehaviour
{
    public GameObject LockMask;
    public GameObject Certificate;
    public GameObject Effect;

    public TextMeshProUGUI PlayerName;
    public RawImage PlayerPhoto;

    // Use this for initialization

    void Start()
    {
        Check();
    }

    public void playSound()
    {
        HUDClickSound.playClickSound();
    }

    public void Check()
    {
        // Any value other than 1, including a missing key (which reads as 0), keeps the
        // certificate locked.
        bool Success = PlayerPrefs.GetInt("FSMissionsDone") == 1;
        LockMask.SetActive(!Success);
        Effect.SetActive(Success);
    }

    public void OpenCertificate()
    {
        HUDClickSound.playClickSound();
        // The lock mask's visibility is the unlock test, so Check must have run first.
        if (!LockMask.activeSelf)
        {
            Certificate.SetActive(true);
            PlayerName.text = BrilaNia.Social.GetUserName();
            PlayerPhoto.texture = BrilaNia.Social.GetUserAvatar();
        }
    }
    public void CloseCertificate()
    {
        HUDClickSound.playClickSound();
        Certificate.SetActive(false);
    }
}
