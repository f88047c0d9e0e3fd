/*
 * Shows frame time and frame rate in a UI Text from a smoothed delta time; at start it turns vsync
 * off and requests 500 frames per second.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
    public class FPSDisplay : MonoBehaviour
    {
        float deltaTime = 0.0f;
        private void Start()
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 500;
        }
        void Update()
        {
            // Exponential average weighting the newest frame by 0.1, so steady 20 ms frames read
            // as 20.0 ms (50 fps).
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            msec = deltaTime * 1000.0f;
            fps = 1.0f / deltaTime;
            uiText.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        }

        public Text uiText;

        private float msec;
        private float fps;
    }
