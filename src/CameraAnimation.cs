/*
 * Stores a camera target and size that subclasses react to, and on non-mobile platforms points the
 * depth-of-field focus at that target. SetTarget saves the pair, calls the TargetUpdated hook only
 * while this component is enabled, then refreshes the focus.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraAnimation : MonoBehaviour {
    
        [HideInInspector]
        public Transform CamTransform;
    
    public Transform target;
    public float size = 1;
    public float speed = 20;

    public float animationTotalTime = 8;

    public DepthOfField depthOfField;

    void Awake() {

          if (depthOfField != null){
               depthOfField.enabled = !BrilaNia.isMobilePlatform();
          }
     }

    /// <summary>
    /// A null or destroyed target is ignored, so the previous target and size stay in place.
    /// </summary>
    public void SetTarget(Transform newTarget, float newSize) {
        if (newTarget) {
            target = newTarget;
            size = newSize;
            if (enabled) TargetUpdated();
             if (!BrilaNia.isMobilePlatform() && depthOfField != null){
                  UpdateDepthOfField();
             }
        }
    }
    protected virtual void TargetUpdated() {

    }
    private void UpdateDepthOfField() {
        // When a scene object named CAMERACabine exists, it takes focus ahead of the target.
        GameObject fakeTarget = GameObject.Find("CAMERACabine");

        if (fakeTarget != null) {
            depthOfField.focalTransform = fakeTarget.transform;
        } else {
            depthOfField.focalTransform = target;
        }
    }
}
