/*
 * Runs in edit mode: ticking Calculate copies the sibling FSButtonSelect's HourReward text into
 * its HourRewardString once, then clears the flag.
 */
using UnityEngine;


[ExecuteInEditMode]
public class FsCalculateHours : MonoBehaviour {
    public bool Calculate = false;
    public float Distance;
    public bool ForcePointToPoint;
    public float DistanceType;
    public float Hours;
    public string TimeFormated = string.Empty;
    public float value = 0.0f;

    void Update() {
        if (Calculate) {
            GetComponent<FSButtonSelect>().HourRewardString = GetComponent<FSButtonSelect>().HourReward.text;
           
            Calculate = false;
        }
    }
    void ConvertHours() {
        Hours = 0;
        // Distance 300000 with DistanceType 2 gives 300 / 250 * 1.852 = 2.2224.
        Hours = (Distance / 1000) / (150 + (DistanceType * 50)) * 1.852f;
    }
}
