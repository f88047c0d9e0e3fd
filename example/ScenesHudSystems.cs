// The in-flight HUD prefab: the aircraft's systems and the flight controls (gear, flaps, spoiler, brakes,
// rudder, trim, on-screen stick, the tabs' drawers with the engines, fuel, lights and radios).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the flight controls under `l`. Gear, flaps, spoiler and engine starter are also
		/// stored in `references`.
		/// </summary>
		static void BuildHudSystems(Transform l, HUDReferenceToDisables references)
		{
			HUDGear gear = UI<HUDGear>("Gear", l);
			// The slider sits on the gear's own object. Every value change calls `snapGear`, and
			// the value itself is dropped.
			gear.gearSlider = gear.gameObject.AddComponent<Slider>();
			gear.gearSlider.onValueChanged.AddListener(value => gear.snapGear());
			gear.status0 = UI<Image>("Status0", gear.transform);
			gear.status1 = UI<Image>("Status1", gear.transform);
			gear.status2 = UI<Image>("Status2", gear.transform);
			references.hudGear = gear;

			HUDFlaps flaps = UI<HUDFlaps>("Flaps", l);
			flaps.sliderFlap = flaps.gameObject.AddComponent<Slider>();
			flaps.sliderFlap.onValueChanged.AddListener(value => flaps.changeValue());
			flaps.ImgRule = UI("Rule", flaps.transform).GetComponent<RectTransform>();
			flaps.ImgRule.sizeDelta = new Vector2(20f, 300f);
			flaps.stepsFlap = new RectTransform[4];
			// Four flap steps, `Step0` to `Step3`.
			for (int i = 0; i < flaps.stepsFlap.Length; i++) flaps.stepsFlap[i] = UI("Step" + i, flaps.transform).GetComponent<RectTransform>();
			flaps.angleText = Tmp("Angle", flaps.transform);
			references.hudFlaps = flaps;

			HUDSpoiler spoiler = UI<HUDSpoiler>("Spoiler", l);
			spoiler.slider = spoiler.gameObject.AddComponent<Slider>();
			spoiler.slider.onValueChanged.AddListener(value => spoiler.changeValue());
			references.hudSpoiler = spoiler;

			Transform buttons = UI("Buttons", l).transform;
			// The brakes text is a sibling of the toggle under `Buttons`, not its child, and is
			// handed to the toggle as `valueText`.
			UIBitmapFont brakesText = UI<UIBitmapFont>("BrakesText", buttons);
			Toggle<HUDBrakes>("Brakes", buttons).valueText = brakesText;

			HUDRudder rudder = UI<HUDRudder>("Rudder", l);
			rudder.imgArrow = UI("Arrow", rudder.transform).GetComponent<RectTransform>();
			rudder.imgRule = UI("Rule", rudder.transform).GetComponent<RectTransform>();
			rudder.imgRule.sizeDelta = new Vector2(20f, 200f);
			// `false` builds `Left` and `true` builds `Right`. A press passes that side to
			// `rudderStarted`, and a release on either side calls `rudderEnded`.
			foreach (bool right in new[] { false, true })
			{
				bool isRight = right;
				GameObject side = UI<Image>(right ? "Right" : "Left", rudder.transform).gameObject;
				// The same object gets both a press entry and a release entry.
				OnPointer(side, EventTriggerType.PointerDown, () => rudder.rudderStarted(isRight));
				OnPointer(side, EventTriggerType.PointerUp, rudder.rudderEnded);
			}

			HUDTrim trim = UI<HUDTrim>("Trim", l);
			trim.imgArrow = UI("Arrow", trim.transform).GetComponent<RectTransform>();
			trim.imgRule = UI("Rule", trim.transform).GetComponent<RectTransform>();
			trim.imgRule.sizeDelta = new Vector2(20f, 200f);
			// `Up` is built first and passes `true` to `trimStart`. Either side's release calls
			// `trimStoped`.
			foreach (bool up in new[] { true, false })
			{
				bool isUp = up;
				GameObject side = UI<Image>(up ? "Up" : "Down", trim.transform).gameObject;
				OnPointer(side, EventTriggerType.PointerDown, () => trim.trimStart(isUp));
				OnPointer(side, EventTriggerType.PointerUp, trim.trimStoped);
			}

			HUDJoystick joystick = UI<HUDJoystick>("Joystick", l);
			joystick.joy = UI<Image>("Stick", joystick.transform).GetComponent<RectTransform>();
			// This sets the world `position`, not the anchored position.
			joystick.joy.position = new Vector3(300f, 300f, 0f);
			// Only the release is wired on the joystick here.
			OnPointer(joystick.gameObject, EventTriggerType.PointerUp, joystick.onPointerUp);

			HUDClickManager clicks = UI<HUDClickManager>("ClickArea", l);
			clicks.hudVerde = UI("Green", clicks.transform).GetComponent<RectTransform>();
			OnPointer(clicks.gameObject, EventTriggerType.PointerDown, clicks.clicked);
			OnPointer(clicks.gameObject, EventTriggerType.PointerUp, clicks.parouClick);
			// As the first sibling, the click area is drawn beneath the later HUD controls, so
			// controls drawn over it are hit first.
			clicks.transform.SetAsFirstSibling();

			// `Menu`, `HidePanels` and `Tabs` must already be children of `l` carrying these
			// components; `Find` or `GetComponent` would otherwise leave nothing to call into.
			HUDMenu menu = l.Find("Menu").GetComponent<HUDMenu>();
			menu.gameObject.AddComponent<Button>().onClick.AddListener(menu.onClick);

			HUDHidePanels hide = l.Find("HidePanels").GetComponent<HUDHidePanels>();
			hide.gameObject.AddComponent<Button>().onClick.AddListener(hide.onClick);
			// The gear and flaps are listed to be moved down, and the `Buttons` group to be
			// deactivated.
			hide.toDown = new[] { gear.GetComponent<RectTransform>(), flaps.GetComponent<RectTransform>() };
			hide.toDesactivate = new[] { buttons.gameObject };

			HUDAbasController abas = l.Find("Tabs").GetComponent<HUDAbasController>();
			// `HudTab` returns the new tab's drawer, so the engine starter is added to the drawer
			// object.
			Transform engines = HudTab(abas, "Engines");
			TGEngineStarter starter = engines.gameObject.AddComponent<TGEngineStarter>();
			Transform starterSlots = UI("Starter", engines).transform;
			// Four engine slots. All four starter arrays share this length and are filled index by
			// index.
			int slots = 4;
			starter.imgRPM = new Image[slots];
			starter.rpmValues = new TextMeshProUGUI[slots];
			starter.manualStarter = new TGButtonSwitch[slots];
			starter.buttonsStartEngine = new RectTransform[slots];
			for (int i = 0; i < slots; i++)
			{
				// A copy of `i` is captured, so each `Start` press passes its own engine number, 0
				// to 3. A `for` loop variable is shared by closures across iterations.
				int engine = i;
				Transform slot = UI("Engine" + i, starterSlots).transform;
				starter.imgRPM[i] = UI<Image>("Rpm", slot);
				starter.imgRPM[i].type = Image.Type.Filled;
				starter.rpmValues[i] = Tmp("Value", slot);
				TGButtonSwitch power = UI<TGButtonSwitch>("Switch", slot);
				power.on = UI<Image>("On", power.transform);
				power.off = UI<Image>("Off", power.transform);
				power.gameObject.AddComponent<Button>().onClick.AddListener(power.onClick);
				starter.manualStarter[i] = power;
				GameObject start = UI<Image>("Start", slot).gameObject;
				OnPointer(start, EventTriggerType.PointerDown, () => starter.onClickStarted(engine));
				// The release passes no engine number.
				OnPointer(start, EventTriggerType.PointerUp, starter.onClickEnded);
				starter.buttonsStartEngine[i] = start.GetComponent<RectTransform>();
			}
			references.engineStarter = starter;

			TGFuelBar fuel = UI<TGFuelBar>("Fuel", engines);
			fuel.switchImage = UI("Switch", fuel.transform).GetComponent<RectTransform>();
			fuel.fuelLeft = UI("Left", fuel.transform).GetComponent<RectTransform>();
			fuel.fuelRight = UI("Right", fuel.transform).GetComponent<RectTransform>();
			// A chained assignment gives both tank bars a size of 100 × 10.
			fuel.fuelLeft.sizeDelta = fuel.fuelRight.sizeDelta = new Vector2(100f, 10f);
			// `onClickSwitch` receives `false` for the left switch and `true` for the right one.
			Button("SwitchLeft", fuel.transform, () => fuel.onClickSwitch(false));
			Button("SwitchRight", fuel.transform, () => fuel.onClickSwitch(true));
			GameObject transfer = UI<Image>("Transfer", fuel.transform).gameObject;
			OnPointer(transfer, EventTriggerType.PointerDown, fuel.onClickOnStarted);
			OnPointer(transfer, EventTriggerType.PointerUp, fuel.onClickOnEnded);
			GameObject dump = UI<Image>("Dump", fuel.transform).gameObject;
			OnPointer(dump, EventTriggerType.PointerDown, fuel.onClickOutStarted);
			// Releasing `Dump` calls `onClickOnEnded`, the same call that releasing `Transfer`
			// makes.
			OnPointer(dump, EventTriggerType.PointerUp, fuel.onClickOnEnded);

			Transform lights = HudTab(abas, "Lights");
			// One light set per value of the `Lights` enum, named by its `ToString()`.
			foreach (TGAircraftFacade.Lights group in Enum.GetValues(typeof(TGAircraftFacade.Lights)))
			{
				HUDLightsSet set = UI<HUDLightsSet>(group.ToString(), lights);
				set.light = group;
				set.clicked = UI<Image>("Clicked", set.transform);
				set.normal = UI<Image>("Normal", set.transform);
				set.gameObject.AddComponent<Button>().onClick.AddListener(set.onClick);
			}

			Transform radios = HudTab(abas, "Radios");
			foreach (string name in new[] { "Com1", "Com2" })
			{
				HUDComSet com = UI<HUDComSet>(name, radios);
				com.clicked = UI<Image>("Clicked", com.transform);
				com.normal = UI<Image>("Normal", com.transform);
				com.gameObject.AddComponent<Button>().onClick.AddListener(com.onClick);
			}
			// The GPS toggle goes into the Radios drawer next to `Com1` and `Com2`.
			Toggle<HUDGPS>("GPS", radios);
			// The Control tab takes the existing rudder panel as its drawer instead of a new one,
			// and its return value is not used.
			HudTab(abas, "Control", rudder.GetComponent<RectTransform>());
		}

		/// <summary>A HUD tab with its drawer (a new one, or a panel of the HUD such as the rudder): clicking it opens
		/// the drawer, as the tabs' controller slides them.</summary>
		static Transform HudTab(HUDAbasController abas, string name, RectTransform drawer = null)
		{
			// Creates the tab as a child of the tabs' controller, with `Normal` and `Pressed`
			// faces.
			HUDButtonAba tab = UI<HUDButtonAba>(name, abas.transform);
			tab.normal = UI<Image>("Normal", tab.transform);
			tab.pressed = UI<Image>("Pressed", tab.transform);
			// Without a `drawer` argument, a new `Drawer` child of the tab is made. The transform
			// of whichever drawer is used is what the method returns.
			tab.gaveta = drawer ?? UI("Drawer", tab.transform).GetComponent<RectTransform>();
			// A click hands this tab to the controller's `onClickCamera`.
			tab.gameObject.AddComponent<Button>().onClick.AddListener(() => abas.onClickCamera(tab));
			return tab.gaveta;
		}

		/// <summary>A HUD on/off button (HUDButtonToggle) with its two faces.</summary>
		static T Toggle<T>(string name, Transform parent) where T : HUDButtonToggle
		{
			// Like `ToggleImages`, but this method creates the toggle object itself and returns it
			// typed as `T`.
			T toggle = UI<T>(name, parent);
			toggle.clicked = UI<Image>("Clicked", toggle.transform);
			toggle.normal = UI<Image>("Normal", toggle.transform);
			toggle.gameObject.AddComponent<Button>().onClick.AddListener(toggle.onClick);
			return toggle;
		}

		/// <summary>An EventTrigger entry, as the inspector wires a press or a release to a HUD method.</summary>
		static void OnPointer(GameObject go, EventTriggerType type, Action call)
		{
			EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
			// Each call adds one entry, so a press and a release on the same object make two
			// entries.
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
			// The pointer event data is dropped, because `call` takes no arguments.
			entry.callback.AddListener(data => call());
			trigger.triggers.Add(entry);
		}
	}
}
