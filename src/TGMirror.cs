/*
 * Turns a model copy into a reflection: the listed parts are detached, every remaining child is
 * hidden, and the listed parts are reattached, shown and moved to the MenuReflection layer.
 * Finally the root is flipped on y.
 */
using UnityEngine;

public class TGMirror : MonoBehaviour
{

    public Transform[] lstMirrors;


    public void activateMirrors()
    {
        for (int i = 0; i < lstMirrors.Length; i++)
        {
            // Detaching first keeps the listed parts out of the hiding loop below.
            lstMirrors[i].transform.SetParent(null, true);
        }
        
        foreach (Transform tr in transform)
        {
            tr.gameObject.SetActive(false);
        }

        for (int i = 0; i < lstMirrors.Length; i++)
        {
            lstMirrors[i].transform.SetParent(transform, true);
            lstMirrors[i].gameObject.SetActive(true);
            var tb = lstMirrors[i].GetComponent<TGTurbineManager>();
            if (tb != null)
            {
                // Turbine axis is negated to match the flipped y scale.
                tb.axis = -lstMirrors[i].GetComponent<TGTurbineManager>().axis;
            }
            lstMirrors[i].gameObject.layer = LayerMask.NameToLayer("MenuReflection");
        }
        transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
    }
}
