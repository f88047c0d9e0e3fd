/*
 * Once the aircraft is in the scene, doubles engine power and roll effect, multiplies pitch effect
 * by 6 and triples the banked-turn effect.
 */
using UnityEngine;

public class TGWarFighterChangeFlight: TGAircraftDependency {

	public override void aircraftOnScene() {
		TGAircraft.aircraft.m_MaxEnginePower *= 2f;

		TGAircraft.aircraft.m_PitchEffect *= 6;
		TGAircraft.aircraft.m_RollEffect *= 2;
		TGAircraft.aircraft.m_BankedTurnEffect *= 3;
	}
}
