/*
 * Spins a wheel by an angle that grows with aircraft speed. The angle is recomputed every fifth
 * physics step and applied on every step.
 */
using UnityEngine;

public class RotatingWheels : MonoBehaviour {

    private Vector3 rotation;
    public Vector3 axis = new Vector3(0, 0, 1);
    public bool reverse;
    int ctd;

    void Start() {
        rotation = new Vector3(0, 0, 0);

    }

    void FixedUpdate() {
        ctd++;

        if (ctd % 5 == 0) {

            float yInCamWorld = TGAircraft.aircraftTransform.position.y;
            float speed = TGAircraft.aircraft.speed;

            float orSpeed = speed / 100f;
            float maxRot = 60;

            // Speed 50 gives 0.5, which is 30 degrees per step; from speed 100 upward it stays at
            // 60.
            orSpeed = orSpeed > 1 ? 1 : orSpeed;

            rotation.x = (reverse ? -1 : 1) * orSpeed * maxRot;
            // Above a height of 3 the spin slows: x and y by a factor of 25, z by 5.
            rotation.x = yInCamWorld > 3 ? rotation.x / 25 : rotation.x;

            rotation.y = (reverse ? -1 : 1) * orSpeed * maxRot;
            rotation.y = yInCamWorld > 3 ? rotation.y / 25 : rotation.y;

            rotation.z = (reverse ? -1 : 1) * orSpeed * maxRot;
            rotation.z = yInCamWorld > 3 ? rotation.z / 5 : rotation.z;

            rotation.x *= axis.x;
            rotation.y *= axis.y;
            rotation.z *= axis.z;

        }

        transform.Rotate(rotation);

    }

}
