/*
 * Exposes HUDClickSound's gaveta click so UI events can trigger it.
 */
using UnityEngine;

public class MenuSoundClick : MonoBehaviour
{
	public void playSoundGaveta()
	{
		HUDClickSound.playClickGaveta ();
	}
}
