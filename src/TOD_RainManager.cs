/*
 * Drives rain sound and thunder around the camera from the weather manager's rain type.
 * UpdateComponents must run before Update, since it caches transforms and the flash material,
 * creates both audio sources, applies the current rain type and starts TOD_Rain. Each frame the
 * object follows the camera and fades rain volume toward a per-type maximum. In medium or heavy
 * rain it counts up to a thunder, plays a random clip, drops a pooled bolt ahead of the view, then
 * flashes the screen and hides the bolt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TOD_RainManager : MonoBehaviour
{
    [Header("used to instantiate thunder")]
    public GameObject ThunderPrefab;
    [Header("white blink object")]
    public GameObject ThunderWhiteOBJ;
    Transform ThunderWhiteTransform;
    Material ThunderWhiteMat;
    [Header("array of sounds that will randomize when thunder appears")]
    public AudioClip[] ThunderSounds;
    [Header("rain audioclip")]
    public AudioClip RainAudio;
    AudioSource RainAudioSource, ThunderAudioSource;
    /// <summary>
    /// AuxThunderTimer keeps the base interval so the medium multiplier is always applied to it and
    /// never compounds; RandomX is the latest bolt's local X, reused by WhiteBlink.
    /// </summary>
    float RainAudioVolume, ThunderTimer, AuxThunderTimer, RandomX;
    bool ThunderInAction;
    float TimeSaved, randomWhiteRotation;
    int currentThunder;

    [Header("Disable Instantiated thunder after this time")]
    public float DisableThunder;

    //used for thunder blink, do not modify these variables 
    float timesToBlink;
    float DelayBtweenTimers;
    bool blinking;
    float AlphaValue;

    /// <summary>
    /// StartRain clears RainOff and StopRain clears RainOn; RainOn is checked first, so a pending
    /// fade-in wins when both are set.
    /// </summary>
    bool RainOn, RainOff;
    [Header("weather manager used for raintype")]
    public TOD_WeatherManager weatherManager;
    Transform CameraTransform, MyTransform;
    public TOD_Rain tod_rain;
    /// <summary>
    /// Rain type last applied by ConfigRainType; a mismatch with the manager's type marks a change.
    /// </summary>
    TOD_WeatherManager.RainType previousRain;

    //max audio volume is modified depending on rain
    float RainMaxAudioVolume = 1;
    [Header("Multiplier to sum in time between thunders")]
    public float MediumRainThunderMultiplier = 3;
    [Header("thunder will occur after this in loop")]
    public float TimeBetweenThunders = 10;
    [Header("Min and Max transform X of thunder")]
    public Vector2 MaxAndMinXOfThunder = Vector2.zero;
    /// <summary>
    /// Grows by one bolt per thunder up to three, then is reused in turn through currentThunder.
    /// </summary>
    List<GameObject> ThunderPool = new List<GameObject>();
    [Header("Times that screen will blink")]
    public Vector2 TimesToBlinkBtweenValues = Vector2.zero;
    [Header("Delay time between white blinks")]
    public Vector2 RandomDelayTimers = Vector2.zero;
    [Header("Alpha min and max of white blink texture")]
    public Vector2 MinMaxAlphaOfWhite = Vector2.zero;
    [Header("Random sound volume of thunder min and max")]
    public Vector2 ThunderVolumes = Vector2.zero;

    [Header("Enable thunder and rain sounds")]
    public bool RainEnabled = true;

    private void Start()
    {
        ThunderWhiteOBJ.SetActive(false);
    }

    public void UpdateComponents(Transform TR)
    {
        MyTransform = GetComponent<Transform>();
        CameraTransform = TR;
        //get white blink components
        ThunderWhiteTransform = ThunderWhiteOBJ.GetComponent<Transform>();
        // Tint changes in WhiteBlink go to this shared material, so every renderer using it
        // flashes too.
        ThunderWhiteMat = ThunderWhiteOBJ.GetComponent<MeshRenderer>().sharedMaterial;
        ThunderWhiteOBJ.SetActive(false);


        //used to instantiate rain sound, once
        if (RainAudioSource == null)
        {
            RainAudioSource = new GameObject().AddComponent<AudioSource>();
            RainAudioSource.name = "RainAudioSource";
            RainAudioSource.transform.parent = transform;
            RainAudioVolume = 0;
            RainAudioSource.volume = RainAudioVolume;
            RainAudioSource.loop = true;

            ThunderAudioSource = new GameObject().AddComponent<AudioSource>();
            ThunderAudioSource.name = "ThunderAudioSource";
            ThunderAudioSource.transform.parent = transform;
            DisableThunder += TimeBetweenThunders;
            AuxThunderTimer = TimeBetweenThunders;
        }
        ConfigRainType();
        tod_rain.Initialize(weatherManager.tod_Camera);
        RainEnabled = true;
    }

    void ResetThunder()
    {
        // Wraps against the pool's current size, so while the pool still grows a slot can be
        // reused: with one bolt, index 1 wraps back to 0.
        ThunderPool[currentThunder].SetActive(false);
        currentThunder++;
        if (currentThunder > ThunderPool.Count - 1)
        {
            currentThunder = 0;
        }
        TimeSaved = 0;
        ThunderTimer = 0;
        ThunderInAction = false;
    }

    IEnumerator WhiteBlink()
    {
        // Stays true for the whole run, so Update starts no second flash meanwhile.
        blinking = true;
        ThunderWhiteOBJ.SetActive(false);
        timesToBlink = Random.Range(TimesToBlinkBtweenValues.x, TimesToBlinkBtweenValues.y);
        DelayBtweenTimers = Random.Range(RandomDelayTimers.x, RandomDelayTimers.y);
        AlphaValue = Random.Range(MinMaxAlphaOfWhite.x, MinMaxAlphaOfWhite.y);
        // timesToBlink is a float, so the count rounds up: 2.3 gives three flashes, each 0.15 s on
        // and DelayBtweenTimers off, with delay and alpha fixed for the run.
        for (int i = 0; i < timesToBlink; i++)
        {
            ThunderWhiteMat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, AlphaValue));
            // With bounds (-30, 30) this tests RandomX > -5 and < 55, so a bolt at X 10 gets an
            // angle within ±10 or 170 to 190 at even odds, while X -20 falls to 0–180; if no test
            // passes, the previous angle stays.
            if (RandomX > MaxAndMinXOfThunder.x - MaxAndMinXOfThunder.x / 1.2f && RandomX < MaxAndMinXOfThunder.y + MaxAndMinXOfThunder.y / 1.2f)
            {
                if (Random.Range(0, 2) == 1)
                    randomWhiteRotation = Random.Range(-10f, 10f);
                else
                    randomWhiteRotation = Random.Range(170f, 190f);
            }
            else if (RandomX < MaxAndMinXOfThunder.y + MaxAndMinXOfThunder.y / 1.2f)
                randomWhiteRotation = Random.Range(0f, 180f);
            else if (RandomX > MaxAndMinXOfThunder.x - MaxAndMinXOfThunder.x / 1.2f)
                randomWhiteRotation = Random.Range(180f, 360f);
            ThunderWhiteTransform.localEulerAngles = new Vector3(0, -180f, randomWhiteRotation);
            ThunderWhiteOBJ.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            ThunderWhiteOBJ.SetActive(false);
            yield return new WaitForSeconds(DelayBtweenTimers);
        }
        blinking = false;
    }

    void ConfigRainType()
    {
        // Medium spaces thunder at base times multiplier (10 × 3 = 30 s), heavy at the base, and the
        // bolt's disable time moves with the interval; light and none leave both as they were.
        switch (weatherManager.Rain)
        {
            case TOD_WeatherManager.RainType.None:
                RainMaxAudioVolume = 0;
                break;
            case TOD_WeatherManager.RainType.Light:
                RainMaxAudioVolume = 0.25f;
                break;
            case TOD_WeatherManager.RainType.Medium:
                RainMaxAudioVolume = 0.45f;
                DisableThunder += AuxThunderTimer * MediumRainThunderMultiplier - TimeBetweenThunders;
                TimeBetweenThunders = AuxThunderTimer * MediumRainThunderMultiplier;
                break;
            case TOD_WeatherManager.RainType.Heavy:
                RainMaxAudioVolume = 0.75f;
                DisableThunder += AuxThunderTimer - TimeBetweenThunders;
                TimeBetweenThunders = AuxThunderTimer;
                break;
        }
        previousRain = weatherManager.Rain;
        // For a wet type the clip restarts and the fade heads toward the new maximum from either
        // side; for None the fade-out already requested by Update carries volume to zero.
        if (previousRain != TOD_WeatherManager.RainType.None)
        {
            RainAudioSource.clip = RainAudio;
            RainAudioSource.Play();
            if (RainAudioVolume > RainMaxAudioVolume)
                RainOff = true;
            else
                RainOn = true;
        }
    }

    void StartRain()
    {
        RainOff = false;
        if (RainAudioVolume < RainMaxAudioVolume)
            RainAudioVolume += TimeSaved / 10;
        if (RainAudioVolume >= RainMaxAudioVolume)
        {
            RainAudioVolume = RainMaxAudioVolume;
            RainOn = false;
        }
        RainAudioSource.volume = RainAudioVolume;
    }
    void StopRain()
    {
        RainOn = false;
        if (RainAudioVolume > RainMaxAudioVolume)
            RainAudioVolume -= TimeSaved / 10;
        if (RainAudioVolume <= RainMaxAudioVolume)
        {
            // Snapping to the target keeps the equality test in Update true, which is what lets a
            // pending rain type change apply.
            RainAudioVolume = RainMaxAudioVolume;
            if (RainMaxAudioVolume == 0)
                RainAudioSource.Stop();  //stop audio so Unity won't process it if its disabled
            RainOff = false;
        }
        RainAudioSource.volume = RainAudioVolume;
    }

    void Update()
    {
        if (RainEnabled)
        {
            // Bolts placed in this object's local space therefore appear ahead of the view.
            MyTransform.rotation = CameraTransform.rotation;
            MyTransform.position = CameraTransform.position;

            //TimeSaved is used to calc rainmanager variables that changes in time such as RainAudioVolume
            TimeSaved = Time.deltaTime;

            if(previousRain != weatherManager.Rain)
            {
                RainOff = true;
                // A new type applies only once volume rests exactly at the current maximum; during
                // a fade RainOff is requested each frame until it ends.
                if (RainAudioVolume == RainMaxAudioVolume)
                    ConfigRainType();
            }

            if (RainOn)
                StartRain();
            if (RainOff)
                StopRain();

            //thunder occur only in medium and heavy rain
            if (weatherManager.Rain == TOD_WeatherManager.RainType.Medium || weatherManager.Rain == TOD_WeatherManager.RainType.Heavy)
            {
                // Outside medium and heavy rain the timer pauses, keeping its count.
                ThunderTimer += TimeSaved;
                if (ThunderTimer >= TimeBetweenThunders)
                {
                    if (!ThunderInAction)
                    {
                        // Needs at least one clip; the integer Random.Range excludes its upper
                        // bound.
                        ThunderAudioSource.clip = ThunderSounds[Random.Range(0, ThunderSounds.Length)];
                        ThunderAudioSource.volume = Random.Range(ThunderVolumes.x, ThunderVolumes.y);
                        ThunderAudioSource.Play();
                        //instantiate thunders after first occurence
                        if (ThunderPool.Count < 3)
                        {
                            GameObject obj = Instantiate(ThunderPrefab, transform);
                            obj.transform.localPosition = Vector3.zero;
                            obj.transform.localEulerAngles = Vector3.zero;
                            ThunderPool.Add(obj);
                        }
                        // Parents the bolt to this camera-following object to place it 100 ahead
                        // and 19.6 up at RandomX, then detaches it keeping its world pose, so it
                        // stays put as the camera moves.
                        ThunderPool[currentThunder].transform.SetParent(transform,true);
                        RandomX = Random.Range(MaxAndMinXOfThunder.x, MaxAndMinXOfThunder.y);
                        ThunderPool[currentThunder].transform.localPosition = new Vector3(RandomX, 19.6f, 100);
                        ThunderPool[currentThunder].transform.SetParent(null, true);

                        ThunderPool[currentThunder].SetActive(true);
                        ThunderInAction = true;
                    }
                    else
                    {
                        //start blink 0.15 seconds before shut down thunder obj
                        if (ThunderTimer >= DisableThunder - 0.15f && !blinking)
                        {
                            StartCoroutine(WhiteBlink());
                        }
                        if (ThunderTimer >= DisableThunder)
                            ResetThunder();
                    }
                }
            }
        }
    }
}
