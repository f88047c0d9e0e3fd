// The menu's saved flights: the list of saves with the picture of the selected one, load and delete, and the toast.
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
		/// The panel starts hidden and opens only through SavedFlightsButton calling OnOpen; since
		/// it is not built with Window, closing runs OnClose and never touches the back stack.
		/// </summary>
		static void BuildMenuSavedFlights(Transform c)
		{
			SaveGameMessage message = UI<SaveGameMessage>("SaveGameMessage", c);
			message.label = Tmp("Label", message.transform);
			message.imgBKG = UI<Image>("Background", message.transform);
			message.rectBKG = message.imgBKG.GetComponent<RectTransform>();

			SaveGameManager saved = UI<SaveGameManager>("SavedFlights", c);
			Transform s = saved.transform;
			Button("SavedFlightsButton", c, saved.OnOpen);
			saved.content = UI("Content", s).transform;
			saved.rawImage = UI<RawImage>("Picture", s);
			saved.imagemEmpty = UI<RawImage>("Empty", s);
			saved.noSaveGameAvailable = UI("NoSave", s);
			saved.lastSavedLabel = UI("LastSaved", s);
			// Each row of the saves list comes from this prefab, built by BuildItemSaved.
			saved.itemPrefab = EngineHost.Prefab(BuildItemSaved);
			Button("Load", s, saved.LoadGame);
			// Delete only shows the confirmation; Yes deletes the save, and No hides the
			// confirmation again.
			Button("Delete", s, () => saved.ChangeAreYouSureScreen(true));
			Button("Close", s, saved.OnClose);
			saved.areYouSureScreen = UI("AreYouSure", s);
			Button("Yes", saved.areYouSureScreen.transform, saved.DeleteSave);
			Button("No", saved.areYouSureScreen.transform, () => saved.ChangeAreYouSureScreen(false));
			saved.areYouSureScreen.SetActive(false);
			saved.gameObject.SetActive(false);
		}

		/// <summary>A row of the saved flights: city, time of the save, aircraft, and its border when selected.</summary>
		static GameObject BuildItemSaved()
		{
			// With no parent, the row stays unplaced until the list puts a copy under content;
			// each row is 600 by 120.
			GameObject root = UI("ItemSaved", null);
			root.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 120f);
			ItemSaved item = root.AddComponent<ItemSaved>();
			item.title = UI<UIBitmapFont>("Title", root.transform);
			item.hour = UI<UIBitmapFont>("Hour", root.transform);
			item.plane = UI<UIBitmapFont>("Plane", root.transform);
			item.selectedBorder = UI<Image>("Border", root.transform);
			// The button sits on the row root, so a click anywhere on the row calls onClick.
			root.AddComponent<Button>().onClick.AddListener(item.onClick);
			return root;
		}
	}
}
