/*
 * Drives a loading screen that can pick a graphics quality automatically and can show a
 * featured-game image and link, then loads the next scene asynchronously while a fill bar and a
 * percentage label follow its progress. An earlier scene sets the static nextSceneName, and
 * showFeaturedGame, before this scene loads. An empty name loads build index 2 and hides the
 * featured image. Awake settles quality and hides the banner. Start fills the labels and starts
 * the StartLoad coroutine once. nextSceneName is cleared as soon as its load begins, so a later
 * visit falls back to index 2 unless it is set again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static BrilaNia;
using System.IO;
using System.Collections.Generic;
using UnityEngine.Networking;

public class TGLoadingScene : MonoBehaviour {

    public UIBitmapFont percentage;
    public Image imageBar;
    public Image featuredGame;
    public UIBitmapFont versionText;
    /// <summary>
    /// This is static so an earlier scene can set it, and Awake turns it off whenever no scene name
    /// is set.
    /// </summary>
    static public bool showFeaturedGame = false;

    public string buttonURL = string.Empty;

    /// <summary>
    /// This is cleared once its load begins, so a name applies to a single load.
    /// </summary>
    static public string nextSceneName = string.Empty;

    private bool loadingStarted = false;
    private int overallQuality;

    private void Awake() {
        Ads.HideBanner();
        // Any exception during automatic quality selection is caught below and logged.
        try {
            CheckAutoQuality();

            if (nextSceneName == null || nextSceneName.Trim().Length == 0) {
                showFeaturedGame = false;
            }
        } catch (System.Exception e) {
            Debug.LogError("TGLoadingScene: " + e.Message);
            // When the automatic choice throws, quality level 3 is applied instead.
            QualitySettings.SetQualityLevel(3, true);
        }
    }

    public void Start() {            
        // The flag makes a second call do nothing, so only one load coroutine is ever started.
        if (loadingStarted) {
            return;
        }
        loadingStarted = true;
        percentage.text = "0%";
        imageBar.fillAmount = 0;

        versionText.text = "V" + TGBuildConfig.BUILD_VERSION + " (" + TGBuildConfig.BUILD_CODE_VERSION + ") Q" + QualitySettings.GetQualityLevel().ToString();

        featuredGame.gameObject.SetActive(showFeaturedGame);
        if (showFeaturedGame) {            
            // Featured Game URL
            string data = PlayerPrefs.GetString("TGMOREGAMES_CONFIG");
            if (data != null && data.Length > 0) {
                // Only the first line of the stored config is read, and it becomes the featured
                // image's link.
                string[] lines = data.Split(new char[] { '\n' });
                if (lines != null && lines.Length > 0) {
                    buttonURL = lines[0].Trim();
                }
                // With stored data but an empty first line, the image stays visible and its button
                // is disabled.
                if (buttonURL == null || buttonURL.Length == 0) {
                    featuredGame.gameObject.GetComponent<Button>().enabled = false;
                }
            }

            string persistentPath = Application.persistentDataPath;
            string localPath = persistentPath + "/Featured-LOADING.jpg";
            if (File.Exists(localPath)) {
                byte[] imageFileLocal = File.ReadAllBytes(localPath);
                if (imageFileLocal != null && imageFileLocal.Length > 0) {
                    // The texture starts at the current sprite's size, but LoadImage resizes it to
                    // the file's own dimensions.
                    Texture2D tex = new Texture2D(featuredGame.sprite.texture.width, featuredGame.sprite.texture.height, TextureFormat.RGB24, true);
                    tex.LoadImage(imageFileLocal);
                    featuredGame.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                }
            }
        }

        StartCoroutine(StartLoad(nextSceneName));
    }

    private IEnumerator StartLoad(string _sceneName) {        
        // With at most one scene in the build, the coroutine logs an error and ends without
        // loading.
        if (SceneManager.sceneCountInBuildSettings <= 1) {
            Debug.LogError("[BRILANIA ERROR] Cena (1) não encontrada... só existe uma cena ativa no Build Settings!!");
            yield return null;
            yield break;
        }

        Ads.HideBanner();

        // The wait uses real time, so Time.timeScale does not stretch it.
        yield return new WaitForSecondsRealtime(0.35f);

        Application.backgroundLoadingPriority = ThreadPriority.High;
        float lastPercent = 0;
        float percent = 0;

        AsyncOperation async;
        if (_sceneName != null && _sceneName.Trim().Length > 0) {
            async = SceneManager.LoadSceneAsync(_sceneName);
            nextSceneName = string.Empty;
        } else {
            // With no scene name set, the scene at build index 2 is loaded.
            async = SceneManager.LoadSceneAsync(2);
        }

		while (!async.isDone) {
            // The shown progress never goes down, because a lower reading is replaced by the last
            // one. Example: 0.40 followed by 0.35 still shows 40%.
            percent = (async.progress < lastPercent) ? lastPercent : async.progress;
            lastPercent = percent;

            // N0 rounds to a whole percent, so 0.876 shows as "88%".
            percentage.text = (percent * 100).ToString("N0") + "%";
			imageBar.fillAmount = percent;                        
			yield return null;
		}
		percentage.text = "100%";
		imageBar.fillAmount = 1;
		yield return async;
		yield return null;

	}

    public void OpenFeatured() {        
        if (buttonURL != null) {
            Application.OpenURL(buttonURL);
        }
    }

    // AUTO QUALITY

    public void CheckAutoQuality() {
        int quality = QualitySettings.GetQualityLevel();
        // Quality level 6 triggers the automatic choice, and any other level is left as it is.
        if (quality == 6) {
            SelectAutomaticQuality();
        }
    }

    void SelectAutomaticQuality() {
        // https://developer.oculus.com/blog/adding-graphic-quality-settings-to-your-unity-project/

        int vram = SystemInfo.systemMemorySize - SystemInfo.graphicsMemorySize;
        // The CPU count is capped at 4, so it contributes 1 to 4 points.
        int cpus = Mathf.Clamp(SystemInfo.processorCount, 1, 4);

        Debug.Log("SystemInfo.systemMemorySize: " + SystemInfo.systemMemorySize);
        Debug.Log("SystemInfo.graphicsMemorySize: " + SystemInfo.graphicsMemorySize);
        Debug.Log("vram: " + vram);
        Debug.Log("cpus: " + cpus);

        // VRAM OK 2048 / 1024 / 512
        if (vram >= 1024) { overallQuality = cpus + 2; } else if (vram >= 512) { overallQuality = cpus + 1; } else { overallQuality = cpus; }

        float resolution = Screen.width * Screen.height;
        // Example: 3000 MB system and 1000 MB graphics memory give vram 2000, and with 4 CPUs that
        // is 6 points. A 1280×720 screen lowers this to 5.
        if (resolution >= 1920f * 1080f) { overallQuality = overallQuality; } else if (resolution >= 1280f * 720f) { overallQuality -= 1; } else if (resolution >= 960f * 640f) { overallQuality -= 2; } else if (resolution >= 640f * 480f) { overallQuality -= 3; } else { overallQuality -= 4; }

        // Subtracting 1 and clamping keeps the level in 0 to 5, so the example becomes 4, and
        // level 6 is never chosen here.
        overallQuality = Mathf.Clamp(overallQuality - 1, 0, 5);

        // IMPORTANT CONFIGS
        float shadowDistance = QualitySettings.shadowDistance;
        int masterTextureLimit = QualitySettings.masterTextureLimit;
        bool useAF = QualitySettings.anisotropicFiltering == AnisotropicFiltering.ForceEnable ? true : false;

        // Taken care of
        if (QualitySettings.shadowDistance != shadowDistance) { QualitySettings.shadowDistance = shadowDistance; }
        if (QualitySettings.masterTextureLimit != masterTextureLimit) { QualitySettings.masterTextureLimit = masterTextureLimit; }
        if ((QualitySettings.anisotropicFiltering == AnisotropicFiltering.ForceEnable) != useAF) {
            if (useAF) { QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable; } else if (overallQuality < 3) { QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable; } else { QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable; }
        }

        // MOBILE
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86) {
            // EXCEPTIONS
            QualitySettings.antiAliasing = 0;
        }

        QualitySettings.SetQualityLevel(overallQuality, true);
    }

}
