/*
 * Once the aircraft is in the scene, raises engine power by half, multiplies pitch effect by 2.5
 * and doubles roll effect.
 */
using UnityEngine;

public class TGWW2ChangeFlight: TGAircraftDependency {

	public override void aircraftOnScene() {
		TGAircraft.aircraft.m_MaxEnginePower *= 1.5f;

		TGAircraft.aircraft.m_PitchEffect *= 2.5f;
		TGAircraft.aircraft.m_RollEffect *= 2;
	}
}
