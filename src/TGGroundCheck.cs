/*
 * Marks a wheel grounded while its trigger overlaps at least one collider. It keeps a list of
 * current overlaps without duplicates, so the flag clears only when the last one leaves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TGGroundCheck : MonoBehaviour
{
    public TGNovaWheel wheel;
    public List<Collider> otherColliders;
	// Use this for initialization
	void Start ()
    {
        otherColliders =new List<Collider>();
        // Puts the trigger object on the Wheel layer, whose collision settings decide what it can
        // touch.
        int wheelLayer = LayerMask.NameToLayer("Wheel");
        gameObject.layer = wheelLayer;
    }
    void OnTriggerEnter(Collider other)
    {
        if (!otherColliders.Contains(other))
        {
            otherColliders.Add(other);
        }
        wheel.isGrounded = otherColliders.Count > 0;
    }


    void OnTriggerExit(Collider other)
    {
        if (otherColliders.Contains(other))
        {
            otherColliders.Remove(other);
        }
        wheel.isGrounded = otherColliders.Count > 0;
    }
}
