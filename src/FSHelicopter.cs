/*
 * Spins a helicopter's main and tail rotors.
 */
using UnityEngine;

public class FSHelicopter : MonoBehaviour {

    public Transform Main;
    public Transform BackRotor;

    private void Update()
    {
        // Turns 1000 degrees per second about world Y, with the two rotors turning in opposite
        // directions.
        Main.Rotate(0, 1000 * Time.deltaTime, 0, Space.World);
        BackRotor.Rotate(0, -1000 * Time.deltaTime, 0, Space.World);
    }
}
