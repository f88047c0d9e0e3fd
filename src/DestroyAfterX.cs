/*
 * Destroys its own game object a set number of seconds after it starts.
 */
using UnityEngine;

public class DestroyAfterX : MonoBehaviour
{
public float time=1.0f;

void Start () 
{
Invoke("destroyAfter",time);
}
void destroyAfter()
{
Destroy(gameObject);
}


}
