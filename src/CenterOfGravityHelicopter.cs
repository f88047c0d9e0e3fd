/*
 * Empty component that declares no fields and no behaviour of its own.
 */
using UnityEngine;

public class CenterOfGravityHelicopter : MonoBehaviour {
}
