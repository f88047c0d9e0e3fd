/*
 * Exposes a plain array of GameObjects for other scripts to read.
 */
using UnityEngine;

public class ChildrenReference : MonoBehaviour {
	public GameObject[] Children;
}
