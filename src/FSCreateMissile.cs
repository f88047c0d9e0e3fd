/*
 * Spawns missiles from the player's aircraft, alternating between 10 units left and right of it.
 */
using UnityEngine;

public class FSCreateMissile : MonoBehaviour {

    public GameObject MissilePrefab;

    /// <summary>
    /// Starts at 0, so the first shot fires on the left.
    /// </summary>
    private int Side;

    private Vector3 InstPos = Vector3.zero;
	public void FireMissile ()
    {
        InstPos = TGAircraft.aircraftTransform.position;
        if (Side == 0)
        {
            InstPos -= TGAircraft.aircraftTransform.right * 10;
            Side = 1;
        }
        else
        {
            InstPos += TGAircraft.aircraftTransform.right * 10;
            Side = 0;
        }
        // Missiles copy the aircraft's rotation and are parented under the game world transform.
        Instantiate(MissilePrefab, InstPos, TGAircraft.aircraftTransform.rotation, TGGameManager.Instance.worldTransform);
	}
}
