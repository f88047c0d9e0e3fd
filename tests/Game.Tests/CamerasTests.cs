/*
 * Drives one launch through the camera system. It checks the intro fly-in from the orbit view to
 * the cockpit, then clicks each HUD camera button in turn. After each click it checks which view
 * object is active, where the main camera is parented, the saved index and the highlighted button.
 * The order of steps matters: the Camera button is pressed after the loop, so the saved index
 * still holds the loop's last view. Reloading the tutorial scene then replays the intro and ends
 * on that saved view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Job 20: the intro fly-in and the views chosen from the HUD.</summary>
	public class CamerasTests : EngineTest
	{
		/// <summary>
		/// Read afresh on each call, so after a scene load it follows whichever aircraft
		/// TGAircraft.aircraft names at that moment.
		/// </summary>
		static CameraManager Manager { get { return TGAircraft.aircraft.cameraManager; } }

		/// <summary>
		/// Checks that exactly the view at index is active among Manager.order and that the main
		/// camera sits under it. For example, index 2 in a four-view order expects false, false,
		/// true, false.
		/// </summary>
		static void AssertView(int index)
		{
			for (int i = 0; i < Manager.order.Length; i++) Assert.Equal(i == index, Manager.order[i].activeSelf);
			Assert.True(Manager.mainCamera.transform.parent == Manager.order[index].transform);
		}

		[Fact]
		public void IntroFliesInThenTheHudStepsThroughEveryViewAndTheChoiceIsKept()
		{
			Launch();
			EngineHost.RunFrames(2);
			// Two frames after launch the intro is still running from the orbit view, more than 20
			// units from its parent.
			AssertView((int)TGAircraftFacade.Cameras.orbit);
			float start = Manager.transform.localPosition.magnitude;
			Assert.True(start > 20f);
			// Allows up to 1500 frames for the fly-in, which must end within 2 units and hand over
			// to the cockpit view.
			Assert.True(EngineHost.RunUntil(() => CameraManager.AnimationDone, 1500));
			Assert.True(Manager.transform.localPosition.magnitude < 2f);
			AssertView((int)TGAircraftFacade.Cameras.cockpit);
			Assert.True(TGAircraftFacade.isCockpitCamera);

			EngineHost.SetAxis("throttle joystick", -1f);
			// Relies on the Cameras enum values matching positions in Manager.order. It also
			// relies on the HUD button names matching the enum names, since the path is built from
			// cam's text.
			for (int i = 0; i < Manager.order.Length; i++)
			{
				TGAircraftFacade.Cameras cam = (TGAircraftFacade.Cameras)i;
				Assert.True(EngineHost.Click(EngineHost.Find("Cameras/" + cam)));
				// Thirty frames let the view change settle before the checks.
				EngineHost.RunFrames(30);
				AssertView(i);
				Assert.Equal(i, PlayerPrefs.GetInt("SavedCameraIndex"));
				// Exactly one HUD button shows its clicked image: the one for cam.
				foreach (HUDCameraSet set in Object.FindObjectOfType<HUDCamera>().lstCameras)
					Assert.Equal(set.cam == cam, set.clicked.enabled);
				Assert.Equal(cam == TGAircraftFacade.Cameras.cockpit, TGAircraftFacade.isCockpitCamera);
				Assert.Equal(cam == TGAircraftFacade.Cameras.turbine || cam == TGAircraftFacade.Cameras.wing, TGGameCamera.isCameraPassanger);
				Transform view = Manager.order[i].transform;
				// Each of the three outside views must aim within 2 degrees of its target and
				// stand more than 15 units from the aircraft. Orbit aims at its TGMouseOrbit
				// target; the others aim at the aircraft.
				if (cam == TGAircraftFacade.Cameras.orbit || cam == TGAircraftFacade.Cameras.cinematics || cam == TGAircraftFacade.Cameras.tower)
				{
					Transform target = cam == TGAircraftFacade.Cameras.orbit ? view.GetComponent<TGMouseOrbit>().target : TGAircraft.aircraftTransform;
					Assert.True(Vector3.Angle(view.forward, target.position - view.position) < 2f, cam + " looks elsewhere");
					Assert.True(Vector3.Distance(view.position, TGAircraft.aircraftTransform.position) > 15f);
				}
				if (cam == TGAircraftFacade.Cameras.cinematics || cam == TGAircraftFacade.Cameras.tower)
					Assert.Equal(10f, Manager.gameCamera.standartFieldOfView);
			}

			// The Camera button is held for one frame. It brings back the cockpit view, but the
			// saved index still reads tower, the loop's last view.
			EngineHost.SetButton("Camera", true);
			EngineHost.Frame();
			EngineHost.SetButton("Camera", false);
			AssertView((int)TGAircraftFacade.Cameras.cockpit);
			Assert.Equal((int)TGAircraftFacade.Cameras.tower, PlayerPrefs.GetInt("SavedCameraIndex"));

			// Reloading replays the intro, which is not done after 5 frames, and then restores the
			// saved tower view instead of the cockpit.
			SceneManager.LoadScene("TutorialScene");
			EngineHost.RunFrames(5);
			Assert.False(CameraManager.AnimationDone);
			Assert.True(EngineHost.RunUntil(() => CameraManager.AnimationDone, 1500));
			AssertView((int)TGAircraftFacade.Cameras.tower);
			AssertNoErrors();
		}
	}
}
