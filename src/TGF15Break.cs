/*
 * An extra that forces the spoilers and their HUD indicator on. Off hides the indicator and
 * restores the spoiler state recorded at init.
 */
using UnityEngine;

public class TGF15Break : TGExtra
{
	bool firstBreak = false;

	public override void initExtra()
	{
		firstBreak = TGAircraft.aircraft.airplaneController.spoilersON;
	}

	public override void Off()
	{
		TGAircraft.aircraft.airplaneController.setSpoilerHud(false);
		TGAircraft.aircraft.airplaneController.spoilersON = firstBreak;
	}

	public override void On()
	{
		TGAircraft.aircraft.airplaneController.spoilersON = true;
		TGAircraft.aircraft.airplaneController.setSpoilerHud(true);
	}
}
