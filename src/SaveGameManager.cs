/*
 * Builds a scrollable list of saved flights from numbered PlayerPrefs slots, previews the selected
 * save's screenshot, and lets the player load or delete it. OnOpen calls Init, which caches rect
 * transforms and calls CreateScroll. CreateScroll instantiates one ItemSaved row per filled slot
 * and then selects the newest one. SelectSaveGame toggles the rows and loads the matching PNG from
 * persistent storage. LoadGame and DeleteSave act on the rows that report isSelected, and
 * DeleteSave rebuilds the list afterwards.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SaveGameManager : MonoBehaviour {

	public GameObject itemPrefab;
	public Transform content;
	private RectTransform contentRectTransform;
	public RawImage rawImage;

	public GameObject noSaveGameAvailable;
	private RectTransform rawImageRect;
	private Texture2D shownTexture;
	public RawImage imagemEmpty;

	public GameObject lastSavedLabel;
	public GameObject areYouSureScreen;

	/// <summary>
	/// Holds the live rows, newest slot first, and is rebuilt from scratch on every CreateScroll.
	/// </summary>
	private ArrayList lstItens;

	void Init() {
		if (rawImageRect == null) {
			rawImageRect = rawImage.GetComponent<RectTransform>();	
		}

		if (contentRectTransform == null) {
			contentRectTransform = content.gameObject.GetComponent<RectTransform>();
		}

		CreateScroll();
	}

	void CreateScroll() {
		// Destroys the rows from the previous build, so reopening the panel or deleting a save
		// does not stack duplicate rows.
		if (lstItens != null && lstItens.Count > 0) {
			for (int i = 0; i < lstItens.Count; i++) {
				ItemSaved itm = (ItemSaved)lstItens[i];
				Destroy(itm.gameObject);
			}
			lstItens.Clear();
		}

		lstItens = new ArrayList();
		RectTransform itemRect = null;

		float tam = 0;

		// Scans from one past the stored index down to 0, so the highest-numbered slot comes
		// first.
		int tot = PlayerPrefs.GetInt("SAVE_INDICE")+1;
		string selectedSaveFileName = string.Empty;

		for (int i = tot; i >= 0; i--) {
			string fileName = PlayerPrefs.GetString("SAVE_PHOTO_" + i);
			// Deleted slots hold an empty string and are skipped, as is any name of a single
			// character.
			if (fileName != null && fileName.Length > 1) {
				string savedInfos = PlayerPrefs.GetString("SAVE_INFOS_" + i);

				// Keeps the first name found, which is the newest save, as the default selection.
				selectedSaveFileName = selectedSaveFileName.Length == 0 ? fileName : selectedSaveFileName;

				GameObject itemObj = Instantiate(itemPrefab);

				ItemSaved itm = itemObj.GetComponent<ItemSaved>();
				if (itemRect == null) {
					itemRect = itemObj.GetComponent<RectTransform>();
				}

				itm.saveID = i;
				itm.title.text = SaveAndLoadGame.getCityName(savedInfos);
				itm.hour.text = SaveAndLoadGame.getDateString(fileName);
				itm.plane.text = SaveAndLoadGame.getAircraftName(fileName);
				itm.saveFileName = fileName;
				itm.saveGameManager = this;

				itemObj.transform.parent = content;
				itemObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

				lstItens.Add(itm);

				// Uses the first row's height for every row, plus 10 for spacing; three rows 100
				// high give a content height of 330.
				tam += itemRect.sizeDelta.y + 10;
			}
		}

		contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x, tam);
		// Scrolls back to the top after each rebuild.
		contentRectTransform.anchoredPosition = new Vector2(contentRectTransform.anchoredPosition.x, 0);

		SelectSaveGame(selectedSaveFileName);
	}

	public void CallTip(){
		SaveGameMessage.setText("Press PAUSE anytime to save your flight.");
	}

	public void SelectSaveGame(string fileName) {
		int selectedActive = -1;
		for (int i = 0; i < lstItens.Count; i++) {
			ItemSaved itm = (ItemSaved)lstItens[i];
			// This is a substring match, so every row whose file name contains the argument is
			// enabled.
			if (itm.saveFileName.IndexOf(fileName) >= 0) {
				itm.isEnable();
				// The last-saved label is shown only when the newest row, at index 0, is among the
				// matches.
				if (i == 0) {
					selectedActive = 0;
				}
			}
			else {
				itm.isDisable();
			}
		}

		if (selectedActive == 0) {
			lastSavedLabel.SetActive(true);
		}
		else {
			lastSavedLabel.SetActive(false);
		}

		// An empty name means there are no saves, so the placeholder image is shown instead of a
		// preview.
		if (fileName == null || fileName.Length < 1) {
			noSaveGameAvailable.SetActive(true);
			imagemEmpty.enabled = true;
			rawImage.enabled = false;
		} else {
			imagemEmpty.enabled = false;
			rawImage.enabled = true;

			rawImageRect.sizeDelta = new Vector2(640, 360);
			noSaveGameAvailable.SetActive(false);

			string path = System.IO.Path.Combine(Application.persistentDataPath, fileName + ".png");
			byte[] pngShot = File.ReadAllBytes(path);
			// LoadImage resizes the 73x73 texture to the PNG's own dimensions, and the previous
			// texture is destroyed so old previews do not accumulate.
			Texture2D texture = new Texture2D(73, 73);
			texture.LoadImage(pngShot);
			if (shownTexture != null) Destroy(shownTexture);
			shownTexture = texture;
			rawImage.texture = texture;
		}
	}

	public void LoadGame(){
		HUDClickSound.playClickSound();

		if (lstItens == null || lstItens.Count <= 0) {
			SaveGameMessage.setText("Nothing to load.");
			return;
		}

		for (int i = 0; i < lstItens.Count; i++) {
			ItemSaved itm = (ItemSaved)lstItens[i];
			if (itm.isSelected) {
				// The chosen slot number reaches the game scene through this key; if several rows
				// are selected, the last one wins.
				PlayerPrefs.SetInt("IS_NEW_GAME", itm.saveID);
			}
		}

		FSGoToFlightSchool.LastSelectedLiveryBtn = null;
		BrilaNia.LoadScene("GameScene");
	}

	public void ChangeAreYouSureScreen(bool isVisible) {
		if (isVisible) {
			// With no rows, the prompt is skipped; DeleteSave shows its message and then hides the
			// prompt again.
			if (lstItens.Count == 0) {
				DeleteSave();
			}
			else {
				areYouSureScreen.SetActive(isVisible);
			}
		}
		else {
			areYouSureScreen.SetActive(isVisible);
		}
	}

	public void DeleteSave() {
		HUDClickSound.playClickGaveta();

		if (lstItens == null || lstItens.Count <= 0) {
			SaveGameMessage.setText("No save flight to delete.");
		}
		else {
			string savedTiutle = string.Empty;
			string saveHour = string.Empty;

			for (int i = 0; i < lstItens.Count; i++) {
				ItemSaved itm = (ItemSaved)lstItens[i];
				if (itm.isSelected) {
					// Emptying these keys makes CreateScroll skip this slot from now on.
					PlayerPrefs.SetString("SAVE_PHOTO_" + itm.saveID, string.Empty);
					PlayerPrefs.SetString("SAVE_INFOS_" + itm.saveID, string.Empty);

					savedTiutle = itm.title.text;
					saveHour = itm.hour.text;

					string filePath = Application.persistentDataPath + "/" + itm.saveFileName + ".png";
					File.Delete(filePath);

					SaveGameMessage.setText(savedTiutle + " " + saveHour + " deleted SUCCESSFULLY.");
				}
			}
			PlayerPrefs.Save();

			CreateScroll();
		}
		ChangeAreYouSureScreen(false);
	}

	public void OnOpen() {
		this.gameObject.SetActive(true);
		Init();

		// With no saves, the panel closes at once and a tip is scheduled to appear six seconds
		// later.
		if (lstItens.Count == 0) {
			OnClose();
			SaveGameMessage.setText("Nothing to load");
			Invoke("CallTip", 6);
		}
	}

	public void OnClose() {
		this.gameObject.SetActive(false);
	}
}
