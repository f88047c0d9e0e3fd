/*
 * Per-wheel state: grounded flag, radius, and links assigned by the suspension.
 */
using UnityEngine;

public class TGNovaWheel : MonoBehaviour
{

    public bool isGrounded;

    public float radius;

    public bool isFrontWheel;
    public Transform suspensao;
    public Transform dummie;
}
