/*
 * An empty component that adds no behaviour to its game object.
 */
using UnityEngine;

public class DevicePlatform : MonoBehaviour {

}
