/*
 * Saves the local position of each gear suspension at start and can put them back later;
 * savePositions overwrites the stored set.
 */
using UnityEngine;

public class TGMainWheels : MonoBehaviour
{

    public TGGearSusp[] gearSusp;
    private Vector3[] firstPositions;// guarda a posicao das rodas da torre
    // Use this for initialization
    void Start()
    {
        firstPositions = new Vector3[gearSusp.Length];
        savePositions();
    }

    public void savePositions()
    {
        for (int i = 0; i < gearSusp.Length; i++)
        {
            firstPositions[i] = gearSusp[i].transform.localPosition;
        }
    }

    public void returnToPositions()
    {
        // Skipped until Start has allocated the array; indices are shared, so gearSusp must not
        // grow after the save.
        if (firstPositions != null && firstPositions.Length > 0)
        {
            for (int i = 0; i < gearSusp.Length; i++)
            {
                gearSusp[i].transform.localPosition = firstPositions[i];
            }
        }
    }
}
