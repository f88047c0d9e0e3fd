/*
 * A toggle whose on and off states only show or hide a background object.
 */
using UnityEngine;

public class HUDAutoPilot : HUDButtonToggle 
{
	public GameObject background;

	public override void onEnable()
	{
		background.SetActive (true);
	}

	public override void onDisable()
	{
		background.SetActive (false);
	}

	public override void changeValue()
	{
	}
}
