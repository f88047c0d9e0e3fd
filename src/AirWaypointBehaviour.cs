/*
 * Keeps a waypoint marker 10 units below the aircraft and turns it toward the aircraft about once
 * a second. It reports to TGGameManager while the aircraft is within 250 units, so SetText must
 * supply the manager first.
 */
using TMPro;
using UnityEngine;

public class AirWaypointBehaviour : MonoBehaviour
{
    private Transform target;

    private RectTransform myTransform;
    private Vector3 tposition = new Vector3();
    
    private TGGameManager gameManager;

    private float timer;
    private const float Delay = 1;

    private float distToTest = 250;

    // Use this for initialization
    private void Start()
    {
        myTransform = GetComponent<RectTransform>();
        // Squared once so Update can compare against sqrMagnitude without a square root, which
        // turns 250 into 62500.
        distToTest *= distToTest;
    }

    // Update is called once per frame
    private void Update()
    {
        if (target == null)
        {
            target = TGAircraft.aircraftTransform;
        }
        else
        {
            timer += Time.deltaTime;
            if (timer > Delay)
            {
                myTransform.LookAt(target);
                // LookAt points the forward axis at the aircraft, and the 180° turn then points it
                // away from the aircraft.
                myTransform.Rotate(0, 180, 0, Space.Self);
                timer = 0;
            }

            tposition = myTransform.position;
            // Because the height is pinned to 10 units below the aircraft, the range check depends
            // on horizontal distance plus that fixed offset.
            tposition.y = target.position.y - 10;
            myTransform.position = tposition;
            if ((myTransform.position - target.position).sqrMagnitude < distToTest)
            {
                // This is called on every frame that the aircraft stays in range, not just once.
                gameManager.PassedWaypoint(this);
            }
        }
    }

    public void SetText(string text, TGGameManager manager)
    {
        GetComponentInChildren<TextMeshProUGUI>().text = text;
        gameManager = manager;
    }
}
