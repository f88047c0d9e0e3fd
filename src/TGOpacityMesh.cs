/*
 * Tags an object with one inspector flag, isOpacityCargoMesh.
 */
using UnityEngine;

public class TGOpacityMesh : MonoBehaviour {

    public bool isOpacityCargoMesh;
}
