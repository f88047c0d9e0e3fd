/*
 * Drives the route-planning map screen: a pannable, pinch-zoomable image that shows either a
 * country map with a set of city markers or one city's map with its navigation fixes, airports and
 * the route being edited. Initialize must run first; it builds the route line, loads runway data
 * and resolves the transforms that DoMapScale and UpdateRoute use. Zooming in past the world-map
 * limit calls CheckNearestCity, which swaps in a cached city texture and builds that city's fix
 * objects through LoadPoints; zooming back out calls EnableGlobalMap. Route parts are children of
 * routesContent, and changes to them or to the zoom are followed by UpdateRoute and DoMapScale,
 * which redraw the line, recolor used fixes, recompute distance, time and cash, and resize icons
 * to a constant on-screen size. Edit mode, mission lock state and store purchases decide which
 * buttons appear.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine.UI.Extensions;
using TMPro;
using UnityEngine.UI;

//
// CONTROLA TUDO QUE ACONTECE EM UM MAPA DA CIDADE DO GPS OU O MAPA COM VISTA DOS EUA
//
public class GPSMissionsManager : MonoBehaviour
{
    /// <summary>
    /// Half the slack between the scaled panel size and the visible viewport, recomputed by
    /// DoMapScale; the map's anchored position is clamped to plus or minus this value on each axis.
    /// </summary>
    private float maxValueX;
    private float maxValueY;

    /// <summary>
    /// Fixed speed in km/h used by UpdateRoute to turn cumulative route distance into flight time;
    /// Initialize sets it to 150.
    /// </summary>
    private float airplaneSpeedInKmH;
    /// <summary>
    /// Horizontal screen-pixel distance from the zoom pivot to the map centre, measured with the
    /// map's scale before DoMapScale applies the new one.
    /// </summary>
    private float mousedistcentroimagem;
    private float mousedistcentroimagemY;
    /// <summary>
    /// On-screen width in pixels of the 2048-unit map image at the previous scale, used to convert
    /// the pivot offset into map units.
    /// </summary>
    private float pixelsnaimg;
    private float pixelsnaimgY;
    /// <summary>
    /// Scale change per pixel of pinch distance change; a pinch that closes by 20 pixels lowers
    /// scale by 0.04.
    /// </summary>
    private float perspectiveZoomSpeed = 0.002f;

    /// <summary>
    /// Base side length of a fix icon; DoMapScale sets icons to scalefactor / scale times this
    /// value, so at scale 5 a fix is 7 units and its on-screen size stays the same at every zoom.
    /// </summary>
    public const float fixScales = 7f;

    //fator de conversao pra escala real
    public const float airportIconScales = 10f;

    /// <summary>
    /// Multiplier applied to the airport size before it is copied to the city markers on the world
    /// map; at 1 it leaves the width unchanged.
    /// </summary>
    public const float cityIconProportionAirport = 1f;

    /// <summary>
    /// The add-fix popup is scaled to this value divided by the map scale, keeping a constant
    /// on-screen size.
    /// </summary>
    public const float addFixPopupScale = 1.5f;

    /// <summary>
    /// True while a single city map is shown instead of the country map; it selects the zoom
    /// ceiling in Update and the branch taken by UpdateRoute and the centring methods.
    /// </summary>
    private bool OpenedCity;
    
    /// <summary>
    /// Gates pinch handling in Update; it is turned off while a city is being opened or closed and
    /// back on once the transition ends.
    /// </summary>
    private bool enablezoom;

    //bool para saber se os fixs devem ser desenhados no mapa
    public bool visibleFixes;
    public bool visibleRoutes;
    public bool visibleTacans;
    public bool visibleNDBs;
    public bool visibleVORs;
    public bool visibleVORDMEs;
    public bool visibleVortacs;
    public bool visibleAirways;

    /// <summary>
    /// Tracks which of the two terrain color modes ToggleTerrain last set.
    /// </summary>
    private bool changeColors;

    [HideInInspector] public bool CustomRouteVisible;

    //textura do mapa dos EUA inteiro
    public Texture EUATexture;

    /// <summary>
    /// Textures of cities already opened, searched by texture name in CheckNearestCity so each city
    /// map is loaded from Resources only once.
    /// </summary>
    private List<Texture> loadedCityImages;

    //referencia ao rectransform da imagem, usado pra scalar a imagem e por
    //isso nao eh local
    public RectTransform ScrollRectT;

    //referencia aos 8 objetos de posicoes iniciais das cidades qe temos no mapa USA
    public RectTransform[] CityPoints;

    public RectTransform addFixBackground;

    public RectTransform addFixButton;

    private RectTransform myTransform;

    /// <summary>
    /// Holds one child per opened city, named after the city, whose children are the fix objects
    /// created by LoadPoints; Initialize finds it under the scroll rect.
    /// </summary>
    [HideInInspector] public RectTransform fixesParent;

    /// <summary>
    /// Each child is one route part carrying a RoutePartInfo; their sibling order is the route
    /// order used for distance, time and the drawn line.
    /// </summary>
    public RectTransform routesContent;

    /// <summary>
    /// Parent of this object's rect; its local scale converts canvas units to screen pixels in
    /// DoMapScale.
    /// </summary>
    private RectTransform canvasTransform;

    //referencia ao objeto filho da imagem que contem o objeto que pinta a linha que liga todos os pontos
    private RectTransform routeLineTransform;

    //vetor de textos exibidos nos pontos das cidades, que serao escalados pelo zoom in
    public TextMeshProFontResizer[] cityTexts;

    public RawImage MapImageComponent;

    public ScrollRect Scroll;

    public Sprite FixSprite;

    public Sprite NDBSprite;

    public Sprite TacanSprite;

    public Sprite VORSprite;

    public Sprite VORDMESprite;

    public Sprite VORTACSprite;

    public Sprite AirportHardSprite;

    public Sprite AirportNonHardSprite;

    public Sprite FixSpriteLit;

    public Sprite NDBSpriteLit;

    public Sprite TacanSpriteLit;

    public Sprite VORSpriteLit;

    public Sprite VORDMESpriteLit;

    public Sprite VORTACSpriteLit;

    public Sprite AirportHardSpriteLit;

    public Sprite AirportNonHardSpriteLit;

    //referencia ao botao de show hide
    public Sprite ShowMapSprite;

    //referencia ao prefab do routepart usado pra adicionar os fixes as rotas gps
    public GameObject routePartPrefab;

    //referencia ao add fix popup que eh mostrado ao clicar na pedra mais ligth
    public GameObject addFixObject;

    public GameObject deleteRouteButton;

    public GameObject legendControls;

    public GameObject buyMissionsButton;

    public Image addFixObjectImage;

    public Image[] fuelImages;

    /// <summary>
    /// Renderer of the route line; CreateUILineOnMap sets its points relative to the bounding box
    /// of the route.
    /// </summary>
    private UILineRenderer routeLineRenderer;

    //referencia ao addroutebutton que sempre que clicado, move um dos fixes primeiro
    //ao objeto selectedObject
    public AddRoutePartClickHandler addFixButtonScript;

    //cache usado para guardar a ultima posicao do touch ou a ultima posicao do mouse
    private Vector2 point;

    /// <summary>
    /// Size applied to non-airport fix icons at the current scale.
    /// </summary>
    private Vector2 newSizeDelta;

    /// <summary>
    /// Airport icon size at the current scale; after the fix loop DoMapScale reshapes it for the
    /// city markers, so other readers get the marker size.
    /// </summary>
    [HideInInspector]
    public Vector2 newAirportSizeDelta;

    /// <summary>
    /// Color given to fixes and city markers that belong to the current route; Initialize sets it
    /// to an equal RGB of 161.
    /// </summary>
    [HideInInspector]
    public Color selectedItemColor;

    //indica o nome do objeto dentro da fixesparent, ex:chicago, disney, etc
    [HideInInspector] public string cityname;

    //utilizado para verificar se ocorreu um zoomin/zoomout, pra nao executar o codigo todo dentro do update
    //de novo
    public bool changed;

    //armazena a escala anterior salva, antes do user clicar em uma determinada cidade de um estado dos eua, pra
    //trazer o mesmo zoom ao clicar no botao back
    private float SavedScale = 8f;

    //ao clicar na cidade, serve pra salvar a posicao da anchor do mapa global pra voce voltar nela caso queira ver os outros estados
    private Vector2 SavedPosition = Vector2.zero;

    /// <summary>
    /// Midpoint of the two pinch touches, used as the zoom pivot on mobile platforms.
    /// </summary>
    private Vector2 TouchPos = Vector2.zero;

    //escala atual do mapa
    public float scale = 0.5f;

    //escala minima pra limitar o zoom out que o user pode fazer
    private float minDistance = 0.5f;

    //indica o maximo de zoom da imagem
    private const float worldMapMaxZoom = 8f;

    //indica a largura da linha qe conecta as cidades
    private const float routeLineWidth = 2f;

    //indica quantos doletas a pessoa ganha pra cada kilometro voado
    private const float cashPerKilometer = 3f;

    //largura e altura da imagem do mapa dos EUA e do mapa recortado de
    //cada cidade individualmente
    private const float mapSizeActual = 2048f;

    //indica a largura e altura da git do panel
    private const float mapSizeTotal = 2500f;

    //indica a escala a ser atingida de zoom que acende os objetos em roxo
    //se a escala for 5, significa que as imagens de todos os aeroportos
    //estare em tamanho (6,8)(widthxheight) pra evitar o paralax
    private const float scalefactor = 5f;

    //indica se os fixs sao visiveis ou nao
    private bool showFix = false;

    /// <summary>
    /// Objects destroyed and cleared at the start of every UpdateRoute; DoMapScale sizes any child
    /// found in this list as a thin bar instead of as a fix icon.
    /// </summary>
    private List<GameObject> gpsLines;

    /// <summary>
    /// Decides whether unused fixes are shown at all, whether the popup offers its add button and
    /// whether route parts show their remove handle.
    /// </summary>
    public bool editMode = false;

    [HideInInspector]
    public FlightMission selectedMission = null;

    //utlizado pra nao executar o codigo de zoom ao selecionar objetos no mapa
    private bool onMenu;

    public RawImage rawImageSea;

    //dicionario que contem as informacoes de todos os runways dos aeroportos
    public Dictionary<string, AirportInfo> airportInfos;

    //referencia ao script que controla o botao back de volta ao menu, e os botoes buy e fly now
    private ButtonBackScript buttonBack;

    /// <summary>
    /// Its state field is switched between Editing and Preview by SetEditMode.
    /// </summary>
    public SaveCustomRoute saveRouteButton;

    public MessageBox messageBox;

    /// <summary>
    /// City container found by name in DoMapScale.
    /// </summary>
    private Transform currentFixesParent;

    public TextMeshProUGUI addFixObjectText;

    public TextMeshProUGUI addFixObjectFixTypeText;

    public TextMeshProUGUI currentRewardHours;

    public TextMeshProUGUI currentRewardCash;

    public TextMeshProUGUI routePartsTitle;

    public TextMeshProUGUI saveButtonText;

    public Material terrainMaterial;
    /// <summary>
    /// Scratch reference reused by the icon-resizing loop in DoMapScale.
    /// </summary>
    private Transform child;

    /// <summary>
    /// Legend toggles switched off by ShowHideDeleteRouteButton and on by EnableFixes.
    /// </summary>
    public FeatureHideHandler[] fixHandlers;

    /// <summary>
    /// Public entry point that only plays the shared click sound, so UI events can call it.
    /// </summary>
    public void PlaySound()
    {
        HUDClickSound.playClickSound();
    }

    private void Start()
    {
        // Subscribing here and unsubscribing in OnDestroy ties the purchase callback to this
        // object's lifetime.
        BrilaNia.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
    }

    /// <summary>
    /// Applies edit or preview mode to the buttons. With a selected mission, the choice depends
    /// first on whether the airplane is owned (or no fly-now button exists) and then on whether the
    /// mission is unlocked: owned and unlocked shows save and hides the unlock offers, owned and
    /// locked shows the unlock offers instead of save, not owned shows either the hours promo or
    /// the buy button. Without a mission only the save button is forced on.
    /// </summary>
    public void SetEditMode(bool editMode)
    {
        this.editMode = editMode;
        legendControls.SetActive(editMode);
        if (selectedMission != null)
        {
            //se a aeronave nao foi comprada, nao mostrar o botao Change e nem Save
            if (buttonBack == null || buttonBack.flyNowButton == null || buttonBack.flyNowButton.isAirplanePurchased)
            {
                if (selectedMission.UNLOCKED)
                {
                    if (buttonBack != null)
                    {
                        buttonBack.buttonBuy.SetActive(!editMode);
                        buttonBack.UnlockAllMissionsButton.SetActive(false);
                    }

                    buyMissionsButton.SetActive(false);
                    saveRouteButton.gameObject.SetActive(true);
                }
                else
                {
                    if (buttonBack != null)
                    {
                        buttonBack.buttonBuy.SetActive(false);
                        buttonBack.UnlockAllMissionsButton.SetActive(true);
                    }
                    buyMissionsButton.SetActive(true);
                    saveRouteButton.gameObject.SetActive(false);
                }
            }
            else
            {
                if(buttonBack != null)
                {
                    if (buttonBack.flyNowButton.ShouldShowHoursPromo())
                    {
                        buttonBack.unlockAirplaneWithHoursButton.SetActive(true);
                        buttonBack.buttonBuy.SetActive(false);
                    }
                    else
                    {
                        buttonBack.unlockAirplaneWithHoursButton.SetActive(false);
                        buttonBack.buttonBuy.SetActive(true);
                    }
                    buttonBack.UnlockAllMissionsButton.SetActive(false);
                }
                buyMissionsButton.SetActive(false);
                saveRouteButton.gameObject.SetActive(false);
            }
        }
        else
        {
            saveRouteButton.gameObject.SetActive(true);
        }
        // Remove handles on the existing route parts follow the mode, so parts can be deleted only
        // while editing.
        for (int i = 0; i < routesContent.childCount; i++)
        {
            routesContent.GetChild(i).GetComponent<RoutePartInfo>().removeRoutePartHandler.gameObject.SetActive(editMode);
        }
        if (editMode)
        {
            saveButtonText.text = "SAVE";
            saveRouteButton.state = SaveCustomRoute.States.Editing;

            // Rescaling re-evaluates fix visibility, which depends on editMode.
            DoMapScale();
            // Example: a custom mission numbered 12 gives "EDIT ROUTE 12", any other type gives
            // "EDIT FLIGHT 12", and no mission gives "NEW ROUTE".
            routePartsTitle.text = (selectedMission == null) ? "NEW ROUTE" : "EDIT " + ((selectedMission.MISSION_TYPE == FlightMission.MissionTypes.Custom) ? "ROUTE " : "FLIGHT ") + selectedMission.FLIGHT_NUMBER;
        }
        else
        {
            saveButtonText.text = "EDIT";
            saveRouteButton.state = SaveCustomRoute.States.Preview;
        }
    }

    /// <summary>
    /// Resets the panel for the selected mission: applies the mode, zeroes the reward texts, sets
    /// the title and delete button by mission type, rebuilds the route parts, then rescales,
    /// redraws and switches off the legend toggles. The title set here replaces the one SetEditMode
    /// wrote.
    /// </summary>
    public void ShowHideDeleteRouteButton(bool editMode)
    {
        SetEditMode(editMode);

        currentRewardHours.text = "00:00";
        currentRewardCash.text = 0f.ToString("n2");
        if ((selectedMission != null) && (selectedMission.MISSION_TYPE == FlightMission.MissionTypes.Default))
        {
            deleteRouteButton.SetActive(false);
            routePartsTitle.text = "FLIGHT " + selectedMission.FLIGHT_NUMBER;
            routePartsTitle.color = Color.yellow;
        }
        else if ((selectedMission != null) && (selectedMission.MISSION_TYPE == FlightMission.MissionTypes.Custom))
        {
            deleteRouteButton.SetActive(true);
            routePartsTitle.text = "ROUTE " + selectedMission.FLIGHT_NUMBER;
            routePartsTitle.color = Color.green;
        }
        else
        {
            deleteRouteButton.SetActive(true);
            routePartsTitle.text = "NEW ROUTE";
            routePartsTitle.color = Color.green;
        }
        FillRouteParts();
        // Repeated after FillRouteParts because the parts that SetEditMode touched were destroyed
        // and replaced.
        for (int i = 0; i < routesContent.childCount; i++)
        {
            routesContent.GetChild(i).GetComponent<RoutePartInfo>().removeRoutePartHandler.gameObject.SetActive(editMode);
        }
        // Rescaling before UpdateRoute makes fix visibility and icon sizes match the city that
        // FillRouteParts may have opened.
        DoMapScale();
        UpdateRoute();
        DisableFixes();
    }

    /// <summary>
    /// Rebuilds routesContent from selectedMission.points, opening each point's city as needed and
    /// handing each fix to the add-route-part handler as if the user had picked it.
    /// </summary>
    private void FillRouteParts()
    {
        // Iterates backwards because DestroyImmediate removes the child at once, which shifts the
        // indices of later children.
        for (int i = routesContent.childCount - 1; i > -1; i--)
        {
            DestroyImmediate(routesContent.GetChild(i).gameObject);
        }

        if (selectedMission != null)
        {
            for (int i = 0; i < selectedMission.points.Count; i++)
            {
                // Opens the point's city only when the view is on the world map or on another
                // city; consecutive points in one city reuse the open map.
                if (!OpenedCity || cityname != selectedMission.points[i].city)
                {
                    OpenCity(selectedMission.points[i].city);
                }
                Transform fix = fixesParent.Find(cityname).transform;
                // An index of -1 or -2 makes the fix be looked up by name; any other value is used
                // as a child index in the city container, so it must match the order in which
                // LoadPoints created the fixes.
                if (selectedMission.points[i].index == -1 || selectedMission.points[i].index == -2)
                {
                    addFixButtonScript.selectedObject = fix.Find(selectedMission.points[i].name).gameObject;
                }
                else
                {
                    addFixButtonScript.selectedObject = fix.GetChild(selectedMission.points[i].index).gameObject;
                }
                addFixButtonScript.selectedFix = addFixButtonScript.selectedObject.GetComponent<FixInfo>();
                // AddRoutePart reads the selected object and fix set just above.
                addFixButtonScript.AddRoutePart();
            }
        }
    }

    /// <summary>
    /// Sets up the map and must run before DoMapScale, UpdateRoute or any city call, since they
    /// rely on the transforms, line renderer and lists created here. Only when onMenu is true does
    /// it load the country texture and store the flag; otherwise the field keeps its value, and
    /// while it is false zooming out of a city does not return to the world map.
    /// </summary>
    public void Initialize(bool onMenu)
    {
        if (onMenu)
        {
            this.onMenu = onMenu;
            //pega a textura do mapa dos EUA e atribui ao imagecomponent

            EUATexture = Resources.Load<Texture>("MAPA_EUA");

            MapImageComponent.texture = EUATexture;
        }

        buttonBack = FindObjectOfType<ButtonBackScript>();

        addFixButtonScript.Initialize();

        loadedCityImages = new List<Texture>();

        // All layer toggles start visible each time the map is initialized.
        visibleFixes = true;
        visibleRoutes = true;
        visibleTacans = true;
        visibleNDBs = true;
        visibleVORs = true;
        visibleVORDMEs = true;
        visibleVortacs = true;
        visibleAirways = true;
        CustomRouteVisible = true;
        airplaneSpeedInKmH = 150;

        // Runway data is loaded on every Initialize and replaces any previous dictionary.
        LoadAirportInfos();

        //cria uma nova linha que amarra todas as fixes
        GameObject lineObject = new GameObject("RouteLine");
        routeLineTransform = lineObject.AddComponent<RectTransform>();
        routeLineRenderer = lineObject.AddComponent<UILineRenderer>();
        // The line does not block raycasts, so clicks still reach the fixes beneath it.
        routeLineRenderer.raycastTarget = false;
        selectedItemColor = new Color(161f / 255f, 161f / 255f, 161f / 255f);
        routeLineRenderer.color = new Color(140f / 255f, 0, 160f / 255f);
        routeLineRenderer.LineThickness = 5f;
        routeLineRenderer.LineJoins = UILineRenderer.JoinType.Miter;
        // Starts with no points; UpdateRoute fills them.
        routeLineRenderer.Points = new Vector2[0];

        gpsLines = new List<GameObject>();
        enablezoom = true;
        cityname = string.Empty;
        scale = 1f;
        myTransform = GetComponent<RectTransform>();
        canvasTransform = myTransform.parent.GetComponent<RectTransform>();
        fixesParent = Scroll.GetComponent<RectTransform>().Find("FixesParent").GetComponent<RectTransform>();
        // Parented to the scaled map at sibling index 1, so it moves and scales with the map and
        // is drawn just after the map's first child.
        routeLineTransform.SetParent(ScrollRectT);
        routeLineTransform.SetSiblingIndex(1);

        DoMapScale();

        UpdateRoute();
    }

    /// <summary>
    /// Skips unsubscribing when the billing object is already gone.
    /// </summary>
    void OnDestroy()
    {
        if (BrilaNia.Billing != null)
        {
            BrilaNia.Billing.onPurchasedInApp -= Billing_onPurchasedInApp;
        }
    }

    /// <summary>
    /// Refreshes the route panel after any store purchase. The last selected mission entry is
    /// toggled off, marked unlocked only for the "unlockmissions" bundle, and toggled on again, so
    /// the second toggle runs with the new flag.
    /// </summary>
    void Billing_onPurchasedInApp(string bundle)
    {
        if (buttonBack == null || buttonBack.flyNowButton == null)
        {
            return;
        }

        ShowHideDeleteRouteButton(editMode);
        buttonBack.flyNowButton.lastMissionSelected.Toggled(false);
        if (bundle == "unlockmissions")
        {
            buttonBack.flyNowButton.lastMissionSelected.unlocked = true;
        }
        buttonBack.flyNowButton.lastMissionSelected.Toggled(true);
    }

    /// <summary>
    /// Both this and EnableFixes call EnableState on every legend handler with the same value.
    /// </summary>
    private void DisableFixes()
    {
        for (int i = 0; i < fixHandlers.Length; i++)
        {
            fixHandlers[i].EnableState(false);
        }
    }

    public void EnableFixes()
    {
        for (int i = 0; i < fixHandlers.Length; i++)
        {
            fixHandlers[i].EnableState(true);
        }
    }

    /// <summary>
    /// Handles two-finger pinch zoom. Each frame the change in distance between the fingers, beyond
    /// a dead zone of 0.5 pixels, lowers scale when the fingers close and raises it when they
    /// spread, clamped to 0.5 to 8 on the world map and 0.5 to 15 in a city. While pinching,
    /// scrolling is disabled so the drag does not pan the map. Reaching the world-map ceiling opens
    /// the city nearest the pinch centre; reaching the floor inside a city returns to the world
    /// map, but only on the menu.
    /// </summary>
    void Update()
    {
        //verifica se o mapaven esta habilitado zoom no mapa
        if (enablezoom)
        {
            //verifica se a imagem foi arrastada por zoom (pinça)
            if (Input.touchCount == 2)
            {

                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);
                {
                    // Find the position in the previous frame of each touch.
                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                    // Find the magnitude of the vector (the distance) between the touches in each frame.
                    float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                    float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
                    // Find the difference in the distances between each frame.
                    float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                    //faz o zoom out se a pinça estiver no zoom in e vice versa
                    //deltanoitdediff eh positivo quando a pinça aumenta e negativo quando ela diminui
                    //caso for positivo, o certo eh fazer os fingers puxarem pra cima e demorar um 
                    //pouco pra mexer(indicado pelo if prevtouchdeltamag > touchdeltamag + valor)
                    if (prevTouchDeltaMag - touchDeltaMag > .5f || prevTouchDeltaMag - touchDeltaMag < -.5f)
                    {
                        // ... change the orthographic size based on the change in distance between the touches.
                        scale -= deltaMagnitudeDiff * perspectiveZoomSpeed;
                        // By this point a pinch from 300 to 280 pixels apart has lowered scale by
                        // 20 × 0.002 = 0.04; the ceiling depends on whether a city is open.
                        if (!OpenedCity)
                        {
                            scale = Mathf.Clamp(scale, minDistance, worldMapMaxZoom);
                        }
                        else
                        {
                            scale = Mathf.Clamp(scale, minDistance, 15f);
                        }
                        changed = true;
                        Scroll.GetComponent<ScrollRect>().enabled = false;
                        TouchPos = (touchZero.position + touchOne.position) / 2f;
                    }
                }
            }
            else
            {
                // With any touch count other than two, changed resets and scrolling is restored;
                // during a continuing pinch changed stays true across frames.
                changed = false;
                Scroll.GetComponent<ScrollRect>().enabled = true;
            }

            if (changed)
            {
                // DoMapScale returns the pivot it used, here the pinch midpoint on mobile or the
                // mouse position otherwise.
                Vector3 touchPos = DoMapScale();
                //verifica se esta na escala minima do mapa do eua
                //pra poder clicar nas cidades sem ativar o preview da cidade
                if (scale >= worldMapMaxZoom && !OpenedCity)
                {
                    // Zoom stays off until CheckNearestCity finishes; if no city is near,
                    // CheckNearestCity turns it back on at once.
                    enablezoom = false;
                    CheckNearestCity(touchPos);
                }
                else if (scale <= minDistance && OpenedCity && onMenu)
                {
                    enablezoom = false;
                    EnableGlobalMap();
                }
            }
        }
    }

    /// <summary>
    /// Rescales after an external zoom change; while the add-fix popup is open the next map click
    /// is flagged to be ignored.
    /// </summary>
    public void RescaleMapTrigger()
    {
        if (addFixObject.activeSelf)
        {
            MapClickHandler.ignoreClick = true;
        }
        DoMapScale();
    }

    //executa o scale em tudo que estiver dentro do Scroll.GetComponent<ScrollRect>() baseado na escala da imagem. Tudo que estiver dentro da ScrollRect terah escalas atualizadas.
    public Vector3 DoMapScale()
    {
        // Zooms the map to the current scale around a pivot and resizes everything drawn on it. It
        // measures the pivot's offset from the map centre with the old scale, applies the new
        // scale, and shifts the anchored position by the change in that offset so the map point
        // under the pivot stays put, then clamps to the panel edges. It then sizes fix, airport
        // and city icons, the popup and the line by scale so they keep their on-screen size, and
        // decides which fixes are visible.
        if (BrilaNia.isMobilePlatform())
        {
            point = TouchPos;
        }
        else
        {
            point = (Vector2)Input.mousePosition;
        }

        mousedistcentroimagem = point.x - ((Screen.width - Mathf.Abs(myTransform.offsetMax.x) * canvasTransform.localScale.x) / 2 + (Mathf.Abs(myTransform.offsetMin.x) * canvasTransform.localScale.x) + (ScrollRectT.anchoredPosition.x * canvasTransform.localScale.x));

        mousedistcentroimagemY = point.y - ((Screen.height - Mathf.Abs(myTransform.offsetMax.y) * canvasTransform.localScale.y) / 2 + (Mathf.Abs(myTransform.offsetMin.y) * canvasTransform.localScale.y) + (ScrollRectT.anchoredPosition.y * canvasTransform.localScale.y));

        pixelsnaimg = mapSizeActual * ScrollRectT.localScale.x * canvasTransform.localScale.x;

        pixelsnaimgY = mapSizeActual * ScrollRectT.localScale.y * canvasTransform.localScale.y;

        // This equals the pivot offset in canvas units, since the old scale cancels out.
        float mousedistcentroimagemNormal = mousedistcentroimagem / pixelsnaimg * mapSizeActual * ScrollRectT.localScale.x;

        float mousedistcentroimagemNormalY = mousedistcentroimagemY / pixelsnaimgY * mapSizeActual * ScrollRectT.localScale.y;

        ScrollRectT.localScale = new Vector2(scale, scale);
        // Example: at scale 1 with a visible width of 1500 canvas units, maxValueX is (2500 −
        // 1500) / 2 = 500.
        maxValueX = (mapSizeTotal * scale - (canvasTransform.sizeDelta.x - (Mathf.Abs(myTransform.offsetMin.x) + Mathf.Abs(myTransform.offsetMax.x)))) / 2;
        maxValueY = (mapSizeTotal * scale - (canvasTransform.sizeDelta.y - (Mathf.Abs(myTransform.offsetMin.y) + Mathf.Abs(myTransform.offsetMax.y)))) / 2;
        // Example with canvas scale 1: old scale 2, new scale 4, pivot 100 pixels right of centre.
        // The normal offset is 100 and the rescaled one 200, so the map moves 100 left; the map
        // point 50 units from centre is now 200 units out minus 100, still under the pivot. When
        // scale is unchanged the shift is zero and only the clamp acts.
        ScrollRectT.anchoredPosition = new Vector2(Mathf.Clamp(ScrollRectT.anchoredPosition.x - ((mousedistcentroimagem / pixelsnaimg * mapSizeActual * ScrollRectT.localScale.x) - (mousedistcentroimagemNormal)), -maxValueX, maxValueX),
            Mathf.Clamp(ScrollRectT.anchoredPosition.y - ((mousedistcentroimagemY / pixelsnaimgY * mapSizeActual * ScrollRectT.localScale.y) - (mousedistcentroimagemNormalY)), -maxValueY, maxValueY));

        //altera o tamanho das pedras do mapa qe indicam os fix para a escala atual
        newSizeDelta = new Vector2(scalefactor / scale * fixScales, scalefactor / scale * fixScales);
        // Airports get 50 / scale; at scale 5 that is 10 units, which the map's own scale of 5
        // brings back to 50 canvas units.
        newAirportSizeDelta = new Vector2(scalefactor / scale * airportIconScales, scalefactor / scale * airportIconScales);
        // Default visibility before the per-type switch below.
        showFix = true;

        // Fix icons are only touched when a city is open; an empty name means the world map.
        if (cityname != string.Empty)
        {
            currentFixesParent = fixesParent.Find(cityname);
            int n = currentFixesParent.childCount;
            for (int i = 0; i < n; i++)
            {
                child = currentFixesParent.GetChild(i);
                if (gpsLines.Contains(child.gameObject))
                {
                    // Members of gpsLines become bars 10 / scale wide and 500 / scale tall.
                    child.GetComponent<RectTransform>().sizeDelta = new Vector2(scalefactor / scale * 2, scalefactor / scale * 100);
                }
                else
                {
                    switch (child.GetComponent<FixInfo>().type)
                    {
                        case FixTypes.AirportHard:
                        case FixTypes.AirportNonHard:
                            child.GetComponent<RectTransform>().sizeDelta = newAirportSizeDelta;
                            break;

                        default:
                            child.GetComponent<RectTransform>().sizeDelta = newSizeDelta;
                            break;
                    }

                    // Fixes already on the route stay active regardless of zoom, mode or layer
                    // toggles.
                    if (!child.GetComponent<FixInfo>().addedToRoute)
                    {
                        switch (child.GetComponent<FixInfo>().type)
                        {
                            case FixTypes.Fix:
                                showFix = visibleFixes;
                                break;

                            case FixTypes.NDB:
                                showFix = visibleNDBs;
                                break;

                            case FixTypes.TACAN:
                                showFix = visibleTacans;
                                break;

                            case FixTypes.VOR:
                                showFix = visibleVORs;
                                break;

                            case FixTypes.VOR_DME:
                                showFix = visibleVORDMEs;
                                break;

                            case FixTypes.VORTAC:
                                showFix = visibleVortacs;
                                break;
                        }

                        // Unused fixes appear only in edit mode, when their layer is on, and once
                        // scale exceeds the fix's own visibleZoom from its data row.
                        if (showFix && editMode)
                        {
                            child.gameObject.SetActive(child.GetComponent<FixInfo>().visibleZoom < scale);
                        }
                        else
                        {
                            child.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
        }

        newAirportSizeDelta *= cityIconProportionAirport;
        // City markers keep a fixed aspect, with height 107/78 of the width.
        newAirportSizeDelta.y = (107f / 78f) * newAirportSizeDelta.x;
        for (int j = 0; j < CityPoints.Length; j++)
        {
            CityPoints[j].sizeDelta = newAirportSizeDelta;
        }

        for (int i = 0; i < cityTexts.Length; i++)
        {
            cityTexts[i].SetScale(scale);
        }

        // 1.5 / scale keeps the popup's displayed size constant.
        addFixObject.GetComponent<RectTransform>().localScale = new Vector3(addFixPopupScale / scale, addFixPopupScale / scale, 1f);

        UpdateLineThickness();
        return point;
    }

    /// <summary>
    /// Leaves the city view and restores the country view. The city name is captured first, the
    /// scale saved by CheckNearestCity is restored, all city markers are shown again and the city's
    /// fixes hidden. The saved anchored position is restored but then replaced by a position
    /// centring the marker of the city just left, when one matches, so the user lands back over
    /// that city.
    /// </summary>
    private void EnableGlobalMap()
    {
        string loweredCityName = cityname.ToLower().Trim();
        MapImageComponent.texture = EUATexture;
        // This rescale still runs at the city scale, before the saved scale is put back.
        DoMapScale();
        scale = SavedScale;
        OpenedCity = false;
        //ajeita os pontos das cidades e a linha que os conecta
        for (int i = 0; i < CityPoints.Length; i++)
        {
            CityPoints[i].gameObject.SetActive(true);
            cityTexts[i].Activate(true);
        }
        if (cityname != string.Empty)
        {
            GameObject.Find("FixesParent/" + cityname).SetActive(false);
        }
        enablezoom = true;
        DoMapScale();
        ScrollRectT.anchoredPosition = SavedPosition;
        UpdateRoute();
        //ajeita o mapa pra ficar centralizado no da cidade atual clicada (para qe fiquem na última posição que estavam na escala minima)
        for (int i = 0; i < CityPoints.Length; i++)
        {
            if (CityPoints[i].name.ToLower().Trim().StartsWith(loweredCityName))
            {
                // Multiplying the marker position by -scale places that marker at the centre of
                // the viewport.
                ScrollRectT.anchoredPosition = CityPoints[i].GetComponent<RectTransform>().anchoredPosition * -scale;
                break;
            }
        }

        HideAddFixPopup();
    }

    //acessada pelo homecontroll que no inicio vai abrir direto o mapa da cidade qe eh setado
    public void OpenCity(string pcityName)
    {
        //desativa o gameobject anterior
        if (cityname != string.Empty)
        {
            // Hides the previously opened city's fix container if it can be found.
            if (GameObject.Find("FixesParent/" + cityname) != null)
            {
                GameObject.Find("FixesParent/" + cityname).SetActive(false);
            }
        }
        // Opens the named city as if the user had zoomed in on its marker: the name is matched
        // case-insensitively as a prefix of a marker name, so "chicago" matches ChicagoPoint. If
        // no marker matches, nothing is opened but the view is still centred on the first route
        // point.
        pcityName = pcityName.ToLower().Trim();
        for (int i = 0; i < CityPoints.Length; i++)
        {

            if (CityPoints[i].name.ToLower().Trim().StartsWith(pcityName))
            {
                // Passing the marker's own world position makes it the nearest target at distance
                // zero, so the distance limit in GetClosestTarget is met.
                CheckNearestCity(CityPoints[i].position);
                break;
            }
        }
        CenterOnFirstPoint();
    }

    //vai indicar o nome da cidade mais proxima qe foi selecionada pelo usuario,
    //manipulando a string public string cityname.
    //vai ajeitar a posicao do mapa dos eua ao fazer zoom
    public void CheckNearestCity(Vector3 currentPosition)
    {
        // Picks the city marker nearest a world position and switches the map to that city. It
        // saves the current position and scale for EnableGlobalMap, resets the view to the centre
        // at the minimum scale, hides the markers, derives the city name from the marker name,
        // loads or reuses the city texture, activates or builds the city's fix container and
        // recolors its airports before rescaling and redrawing the route.
        int nearestIndex = 0;
        RectTransform nearest = GetClosestTarget(CityPoints, currentPosition);

        if (nearest == null)
        {
            // No marker close enough: zoom is re-enabled, since Update turned it off, and the map
            // stays as it was.
            enablezoom = true;
            return;
        }

        for (int i = 0; i < CityPoints.Length; i++)
        {
            if (CityPoints[i] == nearest)
            {
                nearestIndex = i;
                break;
            }
        }

        //salva a última posição que a tela estava antes de abrir a cidade
        SavedPosition = ScrollRectT.anchoredPosition;
        SavedScale = scale;
        //ajeita a posicao da cidade e da linha de trajeto
        ScrollRectT.anchoredPosition = Vector2.zero;
        bool found = false;
        scale = minDistance;
        DoMapScale();
        OpenedCity = true;

        for (int i = 0; i < CityPoints.Length; i++)
        {
            CityPoints[i].gameObject.SetActive(false);
            cityTexts[i].Activate(false);
        }
        // Example: a marker named LasVegasPoint yields the city name LasVegas, which also names
        // the fix container and the data resource.
        cityname = CityPoints[nearestIndex].name.Replace("Point", string.Empty);

        string cityMapImageName = string.Empty;
        // Most cities map to the upper-cased name plus "_MAPA"; SaintMartin uses its own texture
        // name, and any other name leaves the texture name empty.
        switch (cityname)
        {
            case "Chicago":
            case "Hawaii":
            case "LasVegas":
            case "LosAngeles":
            case "NewYork":
            case "SanFrancisco":
            case "Seattle":
            case "Washington":
                cityMapImageName = cityname.ToUpper() + "_MAPA";
                break;
            case "SaintMartin":
                cityMapImageName = "SANMARTIN_MAPA";
                break;
        }

        for (int i = 0; i < loadedCityImages.Count; i++)
        {
            if (loadedCityImages[i].name == cityMapImageName)
            {
                MapImageComponent.texture = loadedCityImages[i];
                found = true;
                break;
            }
        }

        //cria o recurso com o mapa da cidade selecionada
        if (!found)
        {
            // Textures from Resources.Load carry the asset name, which is what the cache search
            // above compares.
            loadedCityImages.Add(Resources.Load<Texture>(cityMapImageName));
            MapImageComponent.texture = loadedCityImages[loadedCityImages.Count - 1];
        }

        bool foundFixParent = false;
        for (int i = 0; i < fixesParent.childCount; i++)
        {
            if (fixesParent.GetChild(i).name == cityname)
            {
                foundFixParent = true;
                fixesParent.GetChild(i).gameObject.SetActive(true);
                break;
            }
        }

        //vai criar o gameobject com os fixs da cidade selecionada
        if (!foundFixParent)
        {
            // A city's container is built only the first time it is opened and reused afterwards.
            LoadPoints(cityname);
        }

        for (int i = 0; i < fixesParent.childCount; i++)
        {
            if (fixesParent.GetChild(i).name == cityname)
            {
                for (int j = 0; j < fixesParent.GetChild(i).childCount; j++)
                {
                    switch (fixesParent.GetChild(i).GetChild(j).GetComponent<FixInfo>().type)
                    {
                        case FixTypes.AirportHard:
                        case FixTypes.AirportNonHard:
                            // CheckAirportIsUnlocked returns true for any name, so airports end up
                            // white here.
                            fixesParent.GetChild(i).GetChild(j).GetComponent<Image>().color = GPSMissionsManager.CheckAirportIsUnlocked(fixesParent.GetChild(i).GetChild(j).name) ? Color.white : LockedAirportColor;
                            break;
                    }
                }

                break;
            }
        }

        // Re-enabling zoom ends the transition started in Update.
        enablezoom = true;
        DoMapScale();
        UpdateRoute();
    }

    /// <summary>
    /// Tint for airports that CheckAirportIsUnlocked reports as locked.
    /// </summary>
    public Color LockedAirportColor = new Color(98f / 255, 99f / 255f, 1f);

    /*
    Get the closest transform to current position from a bunch of transform yeah
    */
    private RectTransform GetClosestTarget(RectTransform[] Targets, Vector3 currentPosition)
    {
        // Returns the target nearest the position by squared distance, or null when the array is
        // empty or the nearest one is not within a squared distance of 100000, about 316 world
        // units. Ties keep the earlier element because the comparison is strict.
        if (Targets.Length > 0)
        {
            RectTransform closest = null;
            float minDist = Mathf.Infinity;

            for (int i = 0; i < Targets.Length; i++)
            {
                Vector3 targetPosition = Targets[i].position;
                Vector3 dir = targetPosition - currentPosition;
                float distance = dir.sqrMagnitude;

                if (distance < minDist)
                {
                    minDist = distance;
                    closest = Targets[i];
                }
            }

            if (closest != null)
            {
                if ((closest.position - currentPosition).sqrMagnitude < 100000)
                {
                    return closest;
                }
                else
                    return null;
            }
            else
                return null;
        }
        else
            return null;
    }

    /// <summary>
    /// Only deactivates the popup; the selection stored on the add-fix handler is left as it was.
    /// </summary>
    public void HideAddFixPopup()
    {
        addFixObject.SetActive(false);
    }

    /// <summary>
    /// Fills and opens the popup for a clicked fix: the lit sprite and type label come from the fix
    /// type, airports show their descriptive name instead of the object name, and the add button is
    /// offered only in edit mode. The fix is stored on the add-fix handler so its add action uses
    /// it.
    /// </summary>
    public void ShowAddFixPopup(GameObject fixObject)
    {
        string text = fixObject.name;
        Vector2 anchoredPosition = fixObject.GetComponent<RectTransform>().anchoredPosition;
        FixInfo fixInfo = fixObject.GetComponent<FixInfo>();

        switch (fixInfo.type)
        {
            case FixTypes.Fix:
                addFixObjectImage.sprite = FixSpriteLit;
                addFixObjectFixTypeText.text = "Fix";
                break;

            case FixTypes.NDB:
                addFixObjectImage.sprite = NDBSpriteLit;
                addFixObjectFixTypeText.text = "NDB";
                break;

            case FixTypes.TACAN:
                addFixObjectImage.sprite = TacanSpriteLit;
                addFixObjectFixTypeText.text = "Tacan";
                break;

            case FixTypes.VOR:
                addFixObjectImage.sprite = VORSpriteLit;
                addFixObjectFixTypeText.text = "VOR";
                break;

            case FixTypes.VORTAC:
                addFixObjectImage.sprite = VORTACSpriteLit;
                addFixObjectFixTypeText.text = "VORTAC";
                break;

            case FixTypes.VOR_DME:
                addFixObjectImage.sprite = VORDMESpriteLit;
                addFixObjectFixTypeText.text = "VOR DME";
                break;

            case FixTypes.AirportHard:
                addFixObjectImage.sprite = AirportHardSpriteLit;
                addFixObjectFixTypeText.text = "Airport";
                text = fixInfo.descriptiveName;
                break;

            case FixTypes.AirportNonHard:
                addFixObjectImage.sprite = AirportNonHardSpriteLit;
                addFixObjectFixTypeText.text = "Airport";
                text = fixInfo.descriptiveName;
                break;
        }
        addFixObjectText.text = text;

        addFixObject.SetActive(true);
        if (!editMode)
        {
            addFixObject.transform.Find("AddButton").gameObject.SetActive(false);
        }
        else
        {
            addFixObject.transform.Find("AddButton").gameObject.SetActive(true);
        }
        addFixButtonScript.selectedFix = fixInfo;
        addFixButtonScript.selectedObject = fixObject;

        Vector2 addFixObjectPivot = addFixObject.GetComponent<RectTransform>().pivot;
        //invert y value
        addFixObjectPivot.y = 1f;
        // With the pivot at the top edge, the popup hangs below the point where it is placed.
        addFixObject.GetComponent<RectTransform>().pivot = addFixObjectPivot;
        Vector3 scale = addFixBackground.localScale;
        scale.y = -1;
        // Placed at the fix's anchored position, a value relative to the fix's own parent.
        addFixObject.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
    }


    //reseta o mapa atual se for o caso
    public void RemoveRoutePart(GameObject part)
    {
        // Detaching before destroying makes routesContent stop counting the part before
        // UpdateRoute walks its children.
        part.GetComponent<RectTransform>().SetParent(null);
        DestroyImmediate(part.gameObject);
        UpdateRoute();
    }

    /// <summary>
    /// Recomputes everything derived from the route part list. In a city it first clears the route
    /// flag and restores colors on all of that city's fixes, then walks the parts in order, marking
    /// and recoloring each one, writing cumulative distance and time and collecting line points for
    /// the current city. On the world map it instead recolors the markers of the cities the route
    /// visits. The collected points go to CreateUILineOnMap.
    /// </summary>
    public void UpdateRoute()
    {
        Transform fixesParentTransform = fixesParent.Find(cityname).transform;
        if (OpenedCity)
        {
            //coloca o fixinfo.addedToRoute em falso em todos os fixes do mapa atual
            for (int i = 0; i < fixesParentTransform.transform.childCount; i++)
            {
                FixInfo fixInfo = fixesParentTransform.transform.GetChild(i).GetComponent<FixInfo>();
                fixInfo.addedToRoute = false;
                switch (fixInfo.type)
                {
                    case FixTypes.AirportHard:
                    case FixTypes.AirportNonHard:
                        fixesParentTransform.transform.GetChild(i).GetComponent<Image>().color = CheckAirportIsUnlocked(fixesParentTransform.transform.GetChild(i).name.Trim()) ? Color.white : LockedAirportColor;
                        break;
                    default:
                        fixesParentTransform.transform.GetChild(i).GetComponent<Image>().color = Color.white;
                        break;
                }
            }
        }

        //apaga as linhas perpendiculares do roteiro
        for (int i = gpsLines.Count-1; i>-1;i--)
            {
                Destroy(gpsLines[i]);
            }
        gpsLines.Clear();

        //cria uma lista de pontos pra passar o objeto pra dentro da city qe eu sei qe ele esta, e eu posso clicar nesses pontos e eles
        //nao tao ativos, so a linha do mapa
        List<Vector2> newpoints = new List<Vector2>();

        string lastCityIndex = string.Empty;
        // Cumulative route distance in km up to the current part.
        float ultimaDistanciaDistribuida = 0;
        float time = 0;
        if (OpenedCity)
        {
            RoutePartInfo lastRoutePartInfo = null;
            for (int i = 0; i < routesContent.childCount; i++) 
            {
                Transform currentRoutePart = routesContent.GetChild(i);
                // aqui cria as linhas perpendiculares dos routeparts presentes dentro da rota customizada atual
                RoutePartInfo currentRoutePartInfo = currentRoutePart.GetComponent<RoutePartInfo>();
                currentRoutePartInfo.fixInfo.addedToRoute = true;

                currentRoutePartInfo.fixGameObject.GetComponent<Image>().color = selectedItemColor;

                //calcula a distancia entre o último fix
                if (i == 0)
                {
                    currentRoutePartInfo.distanceText.text = "0km";
                    currentRoutePartInfo.timeText.text = TGGameManager.GetFormattedTime(0,false);
                }
                else
                {
                    // Great-circle legs between consecutive parts add up; legs of 100 and 200 km
                    // show 300km on the third part and, at 150 km/h, a time of 2 hours.
                    ultimaDistanciaDistribuida += (float)DistanceTo(lastRoutePartInfo.fixInfo.latitude, lastRoutePartInfo.fixInfo.longitude, currentRoutePartInfo.fixInfo.latitude, currentRoutePartInfo.fixInfo.longitude, 'K');
                    currentRoutePartInfo.distanceText.text = ultimaDistanciaDistribuida.ToString("n0") + "km";
                    time = ultimaDistanciaDistribuida / airplaneSpeedInKmH;
                    currentRoutePartInfo.timeText.text = TGGameManager.GetFormattedTime(time,false);
                }
                // The first part sets lastCityIndex to its city and adds a point only if it lies
                // in the open city.
                if (lastCityIndex == string.Empty)
                {
                    if (currentRoutePartInfo.city == cityname)
                    {
                        //caso a route part atual seja da cidade q estou no momento, adiciona o objeto no primeiro ponto
                        newpoints.Add(currentRoutePartInfo.fixGameObject.GetComponent<RectTransform>().anchoredPosition);
                    }
                    lastCityIndex = currentRoutePartInfo.city;
                }
                else
                {
                    // Consecutive parts inside the open city are joined directly.
                    if (currentRoutePartInfo.city == cityname && currentRoutePartInfo.city == lastCityIndex)
                    {
                        newpoints.Add(currentRoutePartInfo.fixGameObject.GetComponent<RectTransform>().anchoredPosition);
                    }
                    else if (currentRoutePartInfo.city == cityname && currentRoutePartInfo.city != lastCityIndex)
                    {
                        //calcula a quaternion que indica pra qual direcao a ultima posicao (city salva na string lastcityindex aponta em direcao a qq qe ta sendo visualizada
                        float angle = Mathf.Atan2(currentRoutePartInfo.fixInfo.latitude - lastRoutePartInfo.fixInfo.latitude, currentRoutePartInfo.fixInfo.longitude - lastRoutePartInfo.fixInfo.longitude) * Mathf.Rad2Deg+180;
                        // When the route enters the open city from another one, the angle above is
                        // the bearing from the previous fix plus 180°, so a point 10000 units out
                        // on that side is added before the fix and the line runs in from off the
                        // map.
                        Vector2 position = currentRoutePartInfo.fixGameObject.GetComponent<RectTransform>().anchoredPosition;
                        Vector2 linePos = position + (Vector2)(Quaternion.Euler(0, 0, angle) * new Vector3(10000, 0, 0));
                        newpoints.Add(linePos);
                        newpoints.Add(position);
                        lastCityIndex = currentRoutePartInfo.city;
                    }
                    else if (currentRoutePartInfo.city != cityname && lastRoutePartInfo.city == lastCityIndex && lastCityIndex == cityname)
                    {
                        // When the route leaves the open city, a point 10000 units from the last
                        // in-city fix is added towards the next fix; longitude acts as x and
                        // latitude as y, so a next fix due east gives an angle of 0 and a point to
                        // the right. Afterwards lastCityIndex holds the other city, so later parts
                        // outside add nothing until the route returns.
                        float angle = Mathf.Atan2(currentRoutePartInfo.fixInfo.latitude - lastRoutePartInfo.fixInfo.latitude, currentRoutePartInfo.fixInfo.longitude - lastRoutePartInfo.fixInfo.longitude) * Mathf.Rad2Deg;
                        Vector2 position = lastRoutePartInfo.fixGameObject.GetComponent<RectTransform>().anchoredPosition;
                        Vector2 linePos = position + (Vector2)(Quaternion.Euler(0, 0, angle) * new Vector3(10000, 0, 0));
                        newpoints.Add(linePos);
                        lastCityIndex = currentRoutePartInfo.city;
                    }
                }

                lastRoutePartInfo = currentRoutePartInfo;
            }
            currentRewardHours.text = TGGameManager.GetFormattedTime(time, false);
            // Cash is 3 per km rounded, so a 300 km route pays 900.
            currentRewardCash.text = ((int)Mathf.Round(cashPerKilometer * ultimaDistanciaDistribuida)).ToString("n0");
        }
        else
        {
            //se ele nao estiver enderredizado no mapa que mostra os eua inteiro
            string cityName = string.Empty;
            // Markers are reset before those on the route are recolored.
            for (int i = 0; i < CityPoints.Length; i++) {
                CityPoints[i].GetComponent<Image>().color = Color.white;
            }
            for (int j = 0; j < routesContent.childCount; j++) 
            {
                RoutePartInfo agora = routesContent.GetChild(j).GetComponent<RoutePartInfo>();
                // One point per run of consecutive parts in the same city: Chicago, Chicago,
                // NewYork, Chicago gives Chicago, NewYork, Chicago.
                if (cityName != agora.city)
                {
                    cityName = agora.city;
                    // The marker is looked up by the city name plus "Point", the same suffix
                    // CheckNearestCity strips.
                    GameObject cityPoint = GameObject.Find(cityName + "Point");
                    newpoints.Add(cityPoint.GetComponent<RectTransform>().anchoredPosition);
                    cityPoint.GetComponent<Image>().color = selectedItemColor;
                }
            }
        }
        CreateUILineOnMap(newpoints);
    }

    //metodo que retorna a distancia em km entre dois pontos com duas coordenadas de latitude e longitude diferentes
    private double DistanceTo(double lat1, double lon1, double lat2, double lon2, char unit = 'K')
    {
        //converte os pontos pra radiano e faz o calculo
        double rlat1 = Math.PI * lat1 / 180;
        // Great-circle distance by the spherical law of cosines, in degrees of arc, then 60
        // nautical miles per degree and 1.1515 statute miles per nautical mile, converted to the
        // chosen unit. Example: two points one degree of latitude apart on one meridian give 1°,
        // 69.09 miles and about 111.2 km.
        double rlat2 = Math.PI * lat2 / 180;
        double theta = lon1 - lon2;
        double rtheta = Math.PI * theta / 180;
        double dist =
            Math.Sin(rlat1) * Math.Sin(rlat2) + Math.Cos(rlat1) *
            Math.Cos(rlat2) * Math.Cos(rtheta);
        // Capping at 1 keeps rounding from pushing the cosine above 1, where Acos returns NaN;
        // identical points give 0.
        dist = Math.Acos(Math.Min(dist, 1));
        dist = dist * 180 / Math.PI;
        dist = dist * 60 * 1.1515;

        switch (unit)
        {
            case 'K': //Kilometers -> default
                return dist * 1.609344;
            case 'N': //Nautical Miles 
                return dist * 0.8684;
            case 'M': //Miles
                return dist;
        }

        // Any other unit letter returns miles.
        return dist;
    }

    //cria uma line qe passa por dos os pontos do mapa
    private void CreateUILineOnMap(List<Vector2> newpoints)
    {

        // Fits the line's rect to the bounding box of the points and rewrites the points relative
        // to its lower-left corner. Example: points (100,50) and (300,250) give a 200 by 200 rect
        // centred at (200,150) and points (0,0) and (200,200). An empty list gives a zero-size
        // rect at the origin and no points.
        float x = 0;
        float y = 0;
        float maxX = float.MinValue;
        float minX = float.MaxValue;
        float maxY = float.MinValue;
        float minY = float.MaxValue;
        for (int i = 0; i < newpoints.Count; i++)
        {
            x += newpoints[i].x;
            y += newpoints[i].y;

            if (maxX < newpoints[i].x)
            {
                maxX = newpoints[i].x;
            }
            if (minX > newpoints[i].x)
            {
                minX = newpoints[i].x;
            }
            if (maxY < newpoints[i].y)
            {
                maxY = newpoints[i].y;
            }
            if (minY > newpoints[i].y)
            {
                minY = newpoints[i].y;
            }
        }

        // Without this the infinite min and max starting values would reach the rect's size and
        // position.
        if (newpoints.Count == 0)
        {
            maxX = minX = maxY = minY = 0;
        }

        float lineWidth = maxX - minX;
        float lineHeight = maxY - minY;

        routeLineTransform.anchoredPosition = new Vector2((maxX + minX) / 2, (maxY + minY) / 2);

        routeLineTransform.sizeDelta = new Vector2(lineWidth, lineHeight);

        Vector2 xy = new Vector2(
            routeLineTransform.anchoredPosition.x - (lineWidth) / 2,
            routeLineTransform.anchoredPosition.y - (lineHeight) / 2);
        for (int i = 0; i < newpoints.Count; i++)
        {
            newpoints[i] -= xy;
        }

        routeLineRenderer.Points = newpoints.ToArray();

        // The rect stays at unit scale; zoom comes from the map it is parented to.
        routeLineTransform.localScale = Vector3.one;
        UpdateLineThickness();
    }


    /// <summary>
    /// 20 / scale keeps the line's on-screen width constant, for example 40 at scale 0.5 and 2.5 at
    /// scale 8. Disabling and enabling the renderer makes the Graphic rebuild its mesh with the new
    /// thickness.
    /// </summary>
    private void UpdateLineThickness()
    {
        routeLineRenderer.LineThickness = 20f / scale;
        routeLineRenderer.enabled = false;
        routeLineRenderer.enabled = true;
    }

    /// <summary>
    /// Centres the view on the last route part: in a city, on the last part that lies in that city;
    /// on the world map, on the marker of the last part's city. With no parts it does nothing.
    /// </summary>
    public void CenterOnLastPoint()
    {
        if (routesContent.childCount == 0)
        {
            return;
        }
        if (OpenedCity)
        {
            int i = routesContent.childCount;
            RoutePartInfo lastPartInfo = null;
            do
            {
                i--;
                if (i > -1)
                {
                    lastPartInfo = routesContent.GetChild(i).GetComponent<RoutePartInfo>();
                }
            } while (i > -1 && lastPartInfo.city != cityname);
            // If the scan ran past index 0 without a match, lastPartInfo still holds the first
            // part, whose city differs, so the view does not move.
            if (lastPartInfo.city == cityname)
            {
                ScrollRectT.anchoredPosition = lastPartInfo.fixGameObject.GetComponent<RectTransform>().anchoredPosition * -scale;
            }
        }
        else
        {
            ScrollRectT.anchoredPosition = GameObject.Find(routesContent.GetChild(routesContent.childCount - 1).GetComponent<RoutePartInfo>().city + "Point").GetComponent<RectTransform>().anchoredPosition * -scale;
        }
        // Scale is unchanged, so this rescale only clamps the new position and refreshes icon
        // sizes.
        DoMapScale();
    }

    /// <summary>
    /// Mirror of CenterOnLastPoint scanning from the start; OpenCity calls it so a freshly opened
    /// city shows where the route begins there.
    /// </summary>
    public void CenterOnFirstPoint()
    {
        if (routesContent.childCount == 0)
        {
            return;
        }
        if (OpenedCity)
        {
            int i = -1;
            RoutePartInfo lastPartInfo = null;
            do
            {
                i++;
                if (i < routesContent.childCount)
                {
                    lastPartInfo = routesContent.GetChild(i).GetComponent<RoutePartInfo>();
                }
            } while (i < routesContent.childCount && lastPartInfo.city != cityname);
            // If no part is in this city, lastPartInfo ends on the final part and the check fails,
            // leaving the view unchanged.
            if (lastPartInfo.city == cityname)
            {
                ScrollRectT.anchoredPosition = lastPartInfo.fixGameObject.GetComponent<RectTransform>().anchoredPosition * -scale;
            }
        }
        else
        {
            ScrollRectT.anchoredPosition = GameObject.Find(routesContent.GetChild(0).GetComponent<RoutePartInfo>().city + "Point").GetComponent<RectTransform>().anchoredPosition * -scale;
        }
        DoMapScale();
    }

    /// <summary>
    /// Flips the terrain material's _ChangeColors value between 0 and 1 and switches the sea image
    /// between two matching colors.
    /// </summary>
    public void ToggleTerrain()
    {
        if (changeColors)
        {
            terrainMaterial.SetFloat("_ChangeColors", 0);
            changeColors = false;
            rawImageSea.color = new Color32(148, 182, 231, 255);
        }
        else
        {
            terrainMaterial.SetFloat("_ChangeColors", 1);
            changeColors = true;
            rawImageSea.color = new Color32(37, 37, 37, 255);
        }
    }

    /// <summary>
    /// Requires at least two route parts and a last part of an airport type, otherwise the matching
    /// message is shown; a valid route only logs a message here.
    /// </summary>
    public void FlyNowButtonHandler()
    {
        if (routesContent.childCount < 2)
        {
            messageBox.ShowMessage(MessageBox.MessageType.TwoAirports);
        }
        else
        {
            FixInfo last = routesContent.GetChild(routesContent.childCount - 1).GetComponent<RoutePartInfo>().fixInfo;
            if (last.type != FixTypes.AirportHard && last.type != FixTypes.AirportNonHard)
            {
                messageBox.ShowMessage(MessageBox.MessageType.LastAirport);
            }
            else
            {
                Debug.Log("to custom game");
            }
        }
    }

    /// <summary>
    /// Builds the fix objects of one city from the text resource named after the cityname field
    /// plus "FinalFixInfos"; the caller passes that same field. Each non-blank line holds up to
    /// seven '|' fields: longitude, latitude, type code, minimum zoom, map x, map y and the name,
    /// the last field keeping any further text. Numbers are parsed with the invariant culture so a
    /// '.' decimal works on any device locale.
    /// </summary>
    private void LoadPoints(string cityName)
    {
        TextAsset bindata = Resources.Load<TextAsset>(cityname + "FinalFixInfos");
        string[] data = bindata.text.Split(new char[] { '\n' });

        RectTransform parentOfAllCities = Scroll.GetComponent<RectTransform>().Find("FixesParent").GetComponent<RectTransform>();
        GameObject cityNameObject = new GameObject(cityName);
        RectTransform cityNameObjectRectTransform = cityNameObject.AddComponent<RectTransform>();
        cityNameObjectRectTransform.SetParent(parentOfAllCities, false);
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].Trim().Length == 0)
                continue;

            string[] fixdata = data[i].Split(new char[] { '|' }, 7, StringSplitOptions.RemoveEmptyEntries);
            string pName = string.Empty;
            string descriptiveName = string.Empty;
            // For type codes 6 and 7 the name field holds a name and a descriptive name separated
            // by "<#>", so "ABC<#>North Field" gives ABC and North Field; without a second part
            // the descriptive name copies the name.
            if (int.Parse(fixdata[2]) == 6 || int.Parse(fixdata[2]) == 7)
            {
                string[] names = fixdata[6].Split(new string[] { "<#>" }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Length > 0)
                {
                    pName = names[0];
                }
                if (names.Length > 1)
                {
                    descriptiveName = names[1];
                }
                if (descriptiveName == string.Empty && pName != string.Empty)
                {
                    descriptiveName = pName;
                }
            }
            else
            {
                pName = fixdata[6].Trim();
            }
            // The object is named after the fix, which is what FillRouteParts searches for and
            // what CheckAirportIsUnlocked receives.
            GameObject pPosition = new GameObject(pName);
            FixInfo fi = pPosition.AddComponent<FixInfo>();
            fi.latitude = float.Parse(fixdata[1], CultureInfo.InvariantCulture);
            fi.longitude = float.Parse(fixdata[0], CultureInfo.InvariantCulture);
            fi.type = (FixTypes)int.Parse(fixdata[2]);
            fi.visibleZoom = float.Parse(fixdata[3], CultureInfo.InvariantCulture);
            fi.addedToRoute = false;
            fi.descriptiveName = descriptiveName;
            RectTransform rt = pPosition.AddComponent<RectTransform>();
            // The position is set while parented to the scroll rect, and the later SetParent keeps
            // world position, so the coordinates from the file are in scroll-rect space.
            rt.SetParent(Scroll.GetComponent<RectTransform>());
            rt.anchoredPosition = new Vector2(float.Parse(fixdata[4], CultureInfo.InvariantCulture), float.Parse(fixdata[5], CultureInfo.InvariantCulture));

            Image image = pPosition.AddComponent<Image>();
            switch(fi.type)
            {
                case FixTypes.Fix:
                    image.sprite = FixSprite;
                    break;
                case FixTypes.NDB:
                    image.sprite = NDBSprite;
                    break;
                case FixTypes.TACAN:
                    image.sprite = TacanSprite;
                    break;
                case FixTypes.VOR:
                    image.sprite = VORSprite;
                    break;
                case FixTypes.VORTAC:
                    image.sprite = VORTACSprite;
                    break;
                case FixTypes.VOR_DME:
                    image.sprite = VORDMESprite;
                    break;
                case FixTypes.AirportHard:
                    image.sprite = AirportHardSprite;
                    break;
                case FixTypes.AirportNonHard:
                    image.sprite = AirportNonHardSprite;
                    break;
            }

            switch (fi.type)
            {
                case FixTypes.AirportHard:
                case FixTypes.AirportNonHard:
                    // Base sizes only; DoMapScale replaces them with scale-dependent sizes.
                    rt.sizeDelta = new Vector2(airportIconScales, airportIconScales);
                    image.color = CheckAirportIsUnlocked(pPosition.name) ? Color.white : LockedAirportColor;
                    break;
                default:
                    rt.sizeDelta = new Vector2(fixScales, fixScales);
                    break;
            }
            rt.SetParent(cityNameObjectRectTransform, true);
        }
    }

    /// <summary>
    /// Opens the city stored in TGGameManager before the selected mission is copied, so centring in
    /// OpenCity uses whatever route parts are already present.
    /// </summary>
    public void SetToGameSceneModeBefore()
    {
        OpenCity(TGGameManager.cityName);
        selectedMission = TGGameManager.selectedMission;
    }

    /// <summary>
    /// Hides the editing controls for use outside the menu.
    /// </summary>
    public void SetToGameSceneModeAfter()
    {
        legendControls.SetActive(false);
        saveRouteButton.gameObject.SetActive(false);
        deleteRouteButton.SetActive(false);
    }

    /// <summary>
    /// Returns true for every code, so no airport is shown as locked.
    /// </summary>
    public static bool CheckAirportIsUnlocked(string icao)
    {
        return true;
    }

    /// <summary>
    /// Reads the "Runways" resource into airportInfos. Each line must have exactly seven '|'
    /// fields: the airport key, then designator, latitude and longitude for each of the two runway
    /// ends; each line adds both ends to that airport's runway list, creating the entry on its
    /// first line. Other lines are logged as errors and skipped. Here latitude precedes longitude,
    /// unlike the fix data.
    /// </summary>
    private void LoadAirportInfos()
    {
        airportInfos = new Dictionary<string, AirportInfo>();

        TextAsset bindata = Resources.Load<TextAsset>("Runways");
        string[] data = bindata.text.Split(new char[] { '\n' });

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].Trim().Length == 0)
                continue;

            string[] fixdata = data[i].Split(new char[] { '|' });
            if (fixdata.Length == 7)
            {
                if (!airportInfos.ContainsKey(fixdata[0]))
                {
                    airportInfos.Add(fixdata[0], new AirportInfo());
                }
                airportInfos[fixdata[0]].runways.Add(new RunwayInfo()
                {
                    Number = GetIntFromText(fixdata[1]),
                    Side = GetTextFromText(fixdata[1]),
                    Latitude = float.Parse(fixdata[2], CultureInfo.InvariantCulture),
                    Longitude = float.Parse(fixdata[3], CultureInfo.InvariantCulture),
                    FullNumber = fixdata[1]
                });
                airportInfos[fixdata[0]].runways.Add(new RunwayInfo()
                {
                    Number = GetIntFromText(fixdata[4]),
                    Side = GetTextFromText(fixdata[4]),
                    Latitude = float.Parse(fixdata[5], CultureInfo.InvariantCulture),
                    Longitude = float.Parse(fixdata[6], CultureInfo.InvariantCulture),
                    FullNumber = fixdata[4]
                });
            }
            else
            {
                Debug.LogError("erro na linha " + data[i]);
            }
        }
    }

    /// <summary>
    /// Keeps only the non-digit characters, so "09L" gives "L" and "27" gives an empty string.
    /// </summary>
    public string GetTextFromText(string text)
    {
        string s = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            if (!char.IsNumber(text[i]))
            {
                s += text[i];
            }
        }

        return s;
    }

    /// <summary>
    /// Keeps only the digits and parses them, so "09L" gives 9. A designator with no digits leaves
    /// an empty string, for which int.Parse throws a FormatException.
    /// </summary>
    public int GetIntFromText(string text)
    {
        string s = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            if (char.IsNumber(text[i]))
            {
                s += text[i];
            }
        }

        return int.Parse(s);
    }
}
