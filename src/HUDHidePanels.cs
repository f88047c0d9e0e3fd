using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HUDHidePanels : MonoBehaviour {
    public Image hide;
    public Image show;
    [HideInInspector]
    public bool isToHide;
    bool isToHideOld;
    public RectTransform[] toUp, toDown, toLeft, toRight;
    public GameObject[] toDesactivate;
    /// <summary>
    /// Original anchored positions, indexed like the matching RectTransform arrays; each frame's
    /// offset is applied to these, so offsets never pile up.
    /// </summary>
    Vector2[] firstToUp, firstToDown, firstToLeft, firstToRight;
    /// <summary>
    /// Slide limits: the reference width horizontally, and the reference height plus 200
    /// vertically.
    /// </summary>
    float qtdeX, qtdeY;
    /// <summary>
    /// Current offset from the original positions, kept between 0 and the matching limit.
    /// </summary>
    float movX, movY;
    public CanvasScaler canvasScaler;

    // Use this for initialization
    void Start() {
        BrilaNia.Ads.CheckBannerDisplayed(canvasScaler.GetComponent<Canvas>());
        isToHide = false;
        changeState();
        qtdeX = canvasScaler.referenceResolution.x;
        qtdeY = canvasScaler.referenceResolution.y + 200;
        firstToRight = new Vector2[toRight.Length];
        firstToLeft = new Vector2[toLeft.Length];
        firstToDown = new Vector2[toDown.Length];
        firstToUp = new Vector2[toUp.Length];
        for (int i = 0; i < toRight.Length; i++) {
            firstToRight[i] = toRight[i].anchoredPosition;
        }
        for (int i = 0; i < toLeft.Length; i++) {
            firstToLeft[i] = toLeft[i].anchoredPosition;
        }
        for (int i = 0; i < toDown.Length; i++) {
            firstToDown[i] = toDown[i].anchoredPosition;
        }
        for (int i = 0; i < toUp.Length; i++) {
            firstToUp[i] = toUp[i].anchoredPosition;
        }

        // Always true here, since isToHide was set false above; onClick also plays the click
        // sound.
        if (!isToHide) {
            onClick();
        }
    }

    void changeState() {
        hide.enabled = !isToHide;
        show.enabled = isToHide;
    }

    public void onClick() {
        HUDClickSound.playClickSound();
        isToHide = !isToHide;
        changeState();
    }

    // Update is called once per frame
    void Update() {

        // Per-frame step, so speed does not depend on frame rate; e.g. at 60 fps each frame moves
        // 50 units, so a 1080-unit limit is reached in about 0.36 s.
        float movConst = 3000 * Time.deltaTime;


        // Compared with last frame's state so SetActive runs once per toggle rather than every
        // frame.
        if (isToHide != isToHideOld && toDesactivate != null) {
            for (int i = 0; i < toDesactivate.Length; i++) {
                toDesactivate[i].SetActive(!isToHide);
            }
        }

        if (isToHide) {
            movX = (movX + movConst > qtdeX) ? qtdeX : movX + movConst;
            movY = (movY + movConst > qtdeY) ? qtdeY : movY + movConst;
            // Once the offset has reached the limit, positions are no longer written; panels stay
            // at the last offset applied below it.
            if (movX < qtdeX) {
                for (int i = 0; i < toRight.Length; i++) {
                    toRight[i].anchoredPosition = new Vector2(firstToRight[i].x + movX, firstToRight[i].y);
                }
                for (int i = 0; i < toLeft.Length; i++) {
                    toLeft[i].anchoredPosition = new Vector2(firstToLeft[i].x - movX, firstToLeft[i].y);
                }
            }
            if (movY < qtdeY) {
                for (int i = 0; i < toUp.Length; i++) {
                    toUp[i].anchoredPosition = new Vector2(firstToUp[i].x, firstToUp[i].y + movY);
                }
                for (int i = 0; i < toDown.Length; i++) {
                    toDown[i].anchoredPosition = new Vector2(firstToDown[i].x, firstToDown[i].y - movY);
                }
            }
        } else {
            movX = (movX - movConst < 0) ? 0 : movX - movConst;
            movY = (movY - movConst < 0) ? 0 : movY - movConst;
            if (movX > 0) {
                for (int i = 0; i < toRight.Length; i++) {
                    toRight[i].anchoredPosition = new Vector2(firstToRight[i].x + movX, firstToRight[i].y);
                }
                for (int i = 0; i < toLeft.Length; i++) {
                    toLeft[i].anchoredPosition = new Vector2(firstToLeft[i].x - movX, firstToLeft[i].y);
                }
            } else {
                for (int i = 0; i < toRight.Length; i++) {
                    toRight[i].anchoredPosition = new Vector2(firstToRight[i].x, firstToRight[i].y);
                }
                for (int i = 0; i < toLeft.Length; i++) {
                    toLeft[i].anchoredPosition = new Vector2(firstToLeft[i].x, firstToLeft[i].y);
                }
            }
            if (movY > 0) {
                for (int i = 0; i < toUp.Length; i++) {
                    toUp[i].anchoredPosition = new Vector2(firstToUp[i].x, firstToUp[i].y + movY);
                }
                for (int i = 0; i < toDown.Length; i++) {
                    toDown[i].anchoredPosition = new Vector2(firstToDown[i].x, firstToDown[i].y - movY);
                }
            } else {
                for (int i = 0; i < toUp.Length; i++) {
                    toUp[i].anchoredPosition = new Vector2(firstToUp[i].x, firstToUp[i].y);
                }
                for (int i = 0; i < toDown.Length; i++) {
                    toDown[i].anchoredPosition = new Vector2(firstToDown[i].x, firstToDown[i].y);
                }
            }
        }

        // Must come last so the next frame can detect a toggle made in between.
        isToHideOld = isToHide;
    }
}
