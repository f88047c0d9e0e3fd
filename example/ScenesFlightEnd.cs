// Navigation and the end of a flight: the aircraft's landing check and crash parts, the HUD's arrow, waypoint
// marker, simulation rate and the completed flight's Menu button.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The landing check, and what a crash shows: a nose collider (its name holds COLLIDER, so
		/// TGAircraft tags it) that meets the ground only when the nose digs in (more than about 17 degrees down), sparks, flame and explosions.</summary>
		static void AddCrashParts(GameObject root, BoxCollider hull)
		{
			// The landing check has its own trigger under the body, so the spawners' spheres reaching the
			// destination's volume don't count as a landing.
			BoxCollider check = Obj("MissionCheck", root.transform).AddComponent<BoxCollider>();
			check.isTrigger = true;
			check.size = new Vector3(hull.size.x, 1f, hull.size.z);
			check.gameObject.AddComponent<TGMissionCompleteCheck>();
			TGDestroyAircraft destroy = root.GetComponent<TGDestroyAircraft>();
			GameObject nose = Obj("NOSE_COLLIDER", root.transform);
			float front = hull.size.z / 2f, ahead = hull.size.z / 16f, lift = ahead * 0.3f;
			Mesh mesh = new Mesh { name = "NoseCollider" };
			mesh.vertices = new[] { new Vector3(-hull.size.x / 3f, lift, front - hull.size.z / 8f), new Vector3(hull.size.x / 3f, hull.size.y, front + ahead) };
			nose.AddComponent<MeshFilter>().sharedMesh = mesh;
			nose.AddComponent<MeshCollider>().sharedMesh = mesh;
			destroy.colliders = new[] { nose.transform };
			destroy.explosionPrefab = EngineHost.Prefab(() =>
			{
				TGExplosion explosion = Obj("Explosion").AddComponent<TGExplosion>();
				explosion.fireSmoke = Obj("FireSmoke", explosion.transform).AddComponent<ParticleSystem>();
				explosion.ring = Obj("Ring", explosion.transform).AddComponent<ParticleSystem>();
				explosion.ring.gameObject.AddComponent<DestroyAfterX>();
				return explosion.gameObject;
			});
			destroy.flamePrefab = EngineHost.Prefab(() =>
			{
				TGFlame flame = Obj("Flame").AddComponent<TGFlame>();
				flame.flameParticle = flame.gameObject.AddComponent<ParticleSystem>();
				return flame.gameObject;
			});
			destroy.sparclePrefab = EngineHost.Prefab(() =>
			{
				TGSparkle sparkle = Obj("Sparkle").AddComponent<TGSparkle>();
				sparkle.sparklePoint = Obj("Point", sparkle.transform).AddComponent<ParticleSystem>();
				sparkle.sparkleTail = Obj("Tail", sparkle.transform).AddComponent<ParticleSystem>();
				sparkle.colisionQuad = Obj("CollisionQuad", sparkle.transform).transform;
				sparkle.audioSource = sparkle.gameObject.AddComponent<AudioSource>();
				return sparkle.gameObject;
			});
		}

		/// <summary>The HUD's arrow to the next waypoint or the destination, the simulation rate, and the
		/// completed flight's way back to the menu.</summary>
		static void AddNavigationHud(Transform layout, CanvasScaler scaler, HUDControls controls)
		{
			HUDSimulationRate rate = UI<HUDSimulationRate>("SimulationRate", layout);
			rate.texto = Tmp("Text", rate.transform);
			rate.gameObject.AddComponent<Button>().onClick.AddListener(rate.onClick);
			controls.simulationTime = rate.gameObject;
		}

		/// <summary>The game manager's inspector references: a custom route's waypoint marker (a ring and its
		/// label) and the aircraft's icon on the GPS map.</summary>
		static void AddWaypointMarker()
		{
			TGGameManager manager = GameObject.Find("GameManager").GetComponent<TGGameManager>();
			manager.waypointObject = EngineHost.Prefab(() =>
			{
				GameObject waypoint = UI("Waypoint", null);
				UI<Image>("Ring", waypoint.transform);
				Tmp("Label", waypoint.transform);
				return waypoint;
			});
			manager.planeIconSprite = BlankSprite("PlaneIcon");
		}
	}
}
