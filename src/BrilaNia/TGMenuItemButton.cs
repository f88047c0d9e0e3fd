/*
 * Drives one in-app purchase entry in a shop menu, using its GameObject name as the product bundle
 * id. It looks up the matching TGInAppPurchase in TGInApps.INAPPS and writes title, description,
 * price and owned/not-owned labels through whichever text component each label object carries,
 * then toggles the owned, not-owned and selected images. Selection is exclusive across every
 * TGMenuItemButton in the scene: selecting one deselects the others, saves its name in
 * PlayerPrefs, passes it to the optional buy button and raises a static event. Start caches the
 * text components, fills the texts, then restores the saved selection at the end of the frame.
 * While enabled, it listens to billing events so the labels refresh when product data arrives or a
 * purchase completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using TMPro;

[Serializable()]
public class TGMenuItemButton : MonoBehaviour {

	/// <summary>
	/// When false, pressing a button that is already selected does nothing.
	/// </summary>
	[Header("Default Selection")]
	[SerializeField]	
	public bool allowReselection;

	[Header("Optional Menu Button")]
	public TGMenuBuyButton menuBuyButton;

	[Header("Optional Text||UIBitmapFont||TextMeshPro")]
	public GameObject InAppTitle;
	public GameObject InAppDescription;
	public GameObject InAppPrice;
	
	public GameObject InAppOwnedText;
	public GameObject InAppNotOwnedText;

	[Header("Optional Images")]
	public GameObject InAppOwnedImage;
	public GameObject InAppNotOwnedImage;
	public GameObject InAppSelectedImage;	

	/// <summary>
	/// Serialized backing flag, so a default selection can be ticked in the editor; CheckSelected
	/// honours it only while no selection has been saved.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	bool _selected;	

	[SerializeField]
	[HideInInspector]
	public bool selected{

		get {
			return _selected;
		}

		// Routed through SetSelected so that deselecting the others, saving and raising the event
		// all happen, not just the flag change.
		set {

			SetSelected(value);
			_selected = value;
		}
	}

    /// <summary>
    /// Cached by UpdateComponentLinks; each stays null when its label object is unassigned or lacks
    /// that component type.
    /// </summary>
    Text text_InAppTitleText;
    Text text_InAppDescription;
    Text text_InAppPrice;

    Text text_InAppOwnedText;
    Text text_InAppNotOwnedText;

    UIBitmapFont uibmp_InAppTitleText;
    UIBitmapFont uibmp_InAppDescription;
    UIBitmapFont uibmp_InAppPrice;

    UIBitmapFont uibmp_InAppOwnedText;
    UIBitmapFont uibmp_InAppNotOwnedText;
    

    TextMeshProUGUI tmpro_InAppTitleText;
    TextMeshProUGUI tmpro_InAppDescription;
    TextMeshProUGUI tmpro_InAppPrice;

    TextMeshProUGUI tmpro_InAppOwnedText;
    TextMeshProUGUI tmpro_InAppNotOwnedText;

    [Header("Optional Texts Strings")]
    public string OwnedString = "Owned";
    public string NotOwnedString = "Buy Now";



	/// <summary>
	/// Raised with the GameObject name each time any instance becomes selected, including when the
	/// saved selection is restored at startup.
	/// </summary>
	public static event Action<string> onMenuItemSelected;    
	
	void Start(){

		// Must run before UpdateInAppText, because SetButtonTexts writes only through the cached
		// component references.
		UpdateComponentLinks();
		UpdateInAppText();		

		StartCoroutine(CheckSelected());
	}

	IEnumerator CheckSelected(){

		yield return new WaitForEndOfFrame();
		
		// Falls back to "NONE" when nothing has been saved; e.g. with "NONE" saved, a button with
		// _selected ticked is selected, while with "coins_100" saved only the button named
		// coins_100 is. Every other button gets SetSelected(false), which only clears its flag and
		// selected image.
		string selection =  PlayerPrefs.GetString("MENU_ITEM_BUTTON_LAST_SELECTED","NONE");		
		SetSelected(( selection == "NONE"  && _selected ) || selection == this.gameObject.name); 
		yield return null;
	}

	/// <summary>
	/// Public so it can be called again after label objects are reassigned at runtime.
	/// </summary>
	public void UpdateComponentLinks(){

		if (InAppTitle != null) {					
			
            text_InAppTitleText =InAppTitle.GetComponent<Text>();
            uibmp_InAppTitleText =InAppTitle.GetComponent<UIBitmapFont>();
			tmpro_InAppTitleText = InAppTitle.GetComponent<TextMeshProUGUI>();

		}

		if (InAppDescription != null) {
            
			text_InAppDescription = InAppDescription.GetComponent<Text>();
            uibmp_InAppDescription = InAppDescription.GetComponent<UIBitmapFont>();
			tmpro_InAppDescription = InAppDescription.GetComponent<TextMeshProUGUI>();
            
		}

		if (InAppPrice != null) {
            
			text_InAppPrice = InAppPrice.GetComponent<Text>();
            uibmp_InAppPrice = InAppPrice.GetComponent<UIBitmapFont>();
			tmpro_InAppPrice = InAppPrice.GetComponent<TextMeshProUGUI>();
            
		}

		if (InAppOwnedText != null) {
            
			text_InAppOwnedText = InAppOwnedText.GetComponent<Text>();
            uibmp_InAppOwnedText = InAppOwnedText.GetComponent<UIBitmapFont>();
			tmpro_InAppOwnedText = InAppOwnedText.GetComponent<TextMeshProUGUI>();
            
		}

		if (InAppNotOwnedText != null) {
            
			text_InAppNotOwnedText = InAppNotOwnedText.GetComponent<Text>();
            uibmp_InAppNotOwnedText = InAppNotOwnedText.GetComponent<UIBitmapFont>();
			tmpro_InAppNotOwnedText = InAppNotOwnedText.GetComponent<TextMeshProUGUI>();

		}

	}

	public void OnEnable(){		

		// Subscribes only if Billing exists when the button is enabled; otherwise it logs and this
		// button gets no later text refreshes until it is enabled again.
		if (BrilaNia.Billing != null) {

			BrilaNia.Billing.onReceivedInApps += UpdateInAppText;
			BrilaNia.Billing.onPurchasedInApp += InAppPurchased;			
		
		} else {
			Debug.Log("NAO ITI " + this.gameObject.name);
		}
	}
	public void OnDisable(){

		if (BrilaNia.Billing != null) {
			
			// Unsubscribing keeps billing events from reaching a disabled or destroyed button.
			BrilaNia.Billing.onReceivedInApps -= UpdateInAppText;
			BrilaNia.Billing.onPurchasedInApp -= InAppPurchased;		
		
		}
		
	}
		
	/// <summary>
	/// Passing false only updates the flag and selected image; the saved selection, buy button and
	/// event are left untouched.
	/// </summary>
	void SetSelected(bool selectedcheck){				
		
		_selected = selectedcheck;		

		if (selectedcheck) {

			TGMenuItemButton[] buttons = FindObjectsOfType<TGMenuItemButton>();

			foreach(TGMenuItemButton button in buttons){

				// Others are matched by GameObject name, so a second button with the same name is
				// not deselected.
				if (button.name != this.gameObject.name) {
					button.SetSelected (false);
				}

			}
		
			// Saved immediately so CheckSelected can restore this choice the next time the menu
			// starts.
			PlayerPrefs.SetString("MENU_ITEM_BUTTON_LAST_SELECTED", this.gameObject.name);			
			PlayerPrefs.Save();

            if (menuBuyButton != null)
            {
                menuBuyButton.SetInApp(this.gameObject.name);
            }

			if (onMenuItemSelected != null) {
				onMenuItemSelected(this.gameObject.name);
			}


		}

		if (InAppSelectedImage != null) {
			InAppSelectedImage.SetActive (selectedcheck);
		}
	}

	/// <summary>
	/// Linear search for the first product whose bundle equals this GameObject name; with no match
	/// the error layout is shown.
	/// </summary>
	public void UpdateInAppText(){
		foreach (TGInAppPurchase inapp in TGInApps.INAPPS)
        {			
			if(inapp.bundle == this.gameObject.name){
				SetButtonTexts(inapp);
				return;
			}
		}

        SetButtonTextError();      
    }
	public void InAppPurchased(string bundle){		

		// Purchases of other bundles are ignored, and unlike UpdateInAppText a missing product
		// leaves the labels unchanged.
		if (bundle == this.gameObject.name) {
			foreach (TGInAppPurchase inapp in TGInApps.INAPPS)
			{			
				if(inapp.bundle == this.gameObject.name){
					SetButtonTexts(inapp);							
					return;
				}
			}
		}

		return;

	}

	public void OnButtonPressed(){

		if (!allowReselection && _selected) {			
			return;
		}

		// Without a buy button the purchase starts directly and the selection is not changed.
		if (menuBuyButton == null) {			
			BrilaNia.Billing.StartItemPurchase(this.gameObject.name);
		} else {
			SetSelected(true);
		}

	}

	public void SetButtonTexts(TGInAppPurchase inapp){	

        if(text_InAppTitleText != null)
        {
            text_InAppTitleText.text = inapp.title;
        }
        else if (uibmp_InAppTitleText != null)
        {
            uibmp_InAppTitleText.text = inapp.title;
        }
		else if (tmpro_InAppTitleText != null)
		{
			tmpro_InAppTitleText.text = inapp.title;
		}

        if (text_InAppDescription != null)
        {
			// Reactivated because SetButtonTextError hides the description.
			text_InAppDescription.gameObject.SetActive(true);
            text_InAppDescription.text = inapp.description;

        }
        else if (uibmp_InAppDescription != null)
        {
			uibmp_InAppDescription.gameObject.SetActive(true);

			uibmp_InAppDescription.text = inapp.description;

        }
		else if (tmpro_InAppDescription != null)
		{
			tmpro_InAppDescription.gameObject.SetActive(true);

			tmpro_InAppDescription.text = inapp.description;

		}

		if (text_InAppPrice != null) {

			text_InAppPrice.text = inapp.priceText;
			// The price is shown only while the product is not yet purchased.
			text_InAppPrice.gameObject.SetActive(! inapp.purchased);

		} else if (uibmp_InAppPrice != null) {

			uibmp_InAppPrice.text = inapp.priceText;
			uibmp_InAppPrice.gameObject.SetActive(! inapp.purchased);

		} else if (tmpro_InAppPrice != null) {

			tmpro_InAppPrice.text = inapp.priceText;
			tmpro_InAppPrice.gameObject.SetActive(! inapp.purchased);

		}
		
		if (text_InAppOwnedText != null) {

			// The owned string is written only when purchased, but the active state always follows
			// the purchased flag.
			if (inapp.purchased) {
				text_InAppOwnedText.text = OwnedString;
			}

			text_InAppOwnedText.gameObject.SetActive (inapp.purchased);
		
		} else if (uibmp_InAppOwnedText != null) {

			if (inapp.purchased) {
				uibmp_InAppOwnedText.text = OwnedString;
			}

			uibmp_InAppOwnedText.gameObject.SetActive (inapp.purchased);
	
		}
		else if (tmpro_InAppOwnedText != null)
		{
			if (inapp.purchased)
			{
				tmpro_InAppOwnedText.text = OwnedString;
			}

			tmpro_InAppOwnedText.gameObject.SetActive(inapp.purchased);

		}
		
		

		if (text_InAppNotOwnedText != null) {

			if (!inapp.purchased) {
				text_InAppNotOwnedText.text = NotOwnedString;
				// The object is switched on after writing the text; the SetActive below then sets
				// the final state, visible only when not purchased.
				text_InAppNotOwnedText.gameObject.SetActive (true);
			}

			text_InAppNotOwnedText.gameObject.SetActive (! inapp.purchased);

		} else if (uibmp_InAppNotOwnedText != null) {

			if (!inapp.purchased) {
				uibmp_InAppNotOwnedText.text = NotOwnedString;
				uibmp_InAppNotOwnedText.gameObject.SetActive (true);
			}

			uibmp_InAppNotOwnedText.gameObject.SetActive (! inapp.purchased);

		}
		else if (tmpro_InAppNotOwnedText != null)
		{

			if (!inapp.purchased)
			{
				tmpro_InAppNotOwnedText.text = NotOwnedString;
				tmpro_InAppNotOwnedText.gameObject.SetActive(true);
			}

			tmpro_InAppNotOwnedText.gameObject.SetActive(!inapp.purchased);
		
		}

		if(InAppOwnedImage != null){			
			InAppOwnedImage.SetActive(inapp.purchased);
		}

		if(InAppNotOwnedImage != null){
			InAppNotOwnedImage.SetActive(!inapp.purchased);
		}

		// Keeps the selected image in step with the current selection after a text refresh.
		if (InAppSelectedImage != null) {
			InAppSelectedImage.SetActive (selected);
		}

	}

    /// <summary>
    /// Shows a not-found marker plus the bundle name in the title and hides every other label and
    /// image, including the selected image.
    /// </summary>
    public void SetButtonTextError()
    {
        if (text_InAppTitleText != null)
        {
            text_InAppTitleText.text = "INAPP NOT FOUND\n" + this.gameObject.name;
        }
        else if (uibmp_InAppTitleText != null)
        {
            uibmp_InAppTitleText.text = "INAPP NOT FOUND\n" + this.gameObject.name;
        }
		else if (tmpro_InAppTitleText != null)
		{
			tmpro_InAppTitleText.text = "INAPP NOT FOUND\n" + this.gameObject.name;
		}


        if (text_InAppDescription != null)
        {
            text_InAppDescription.gameObject.SetActive(false);

        }
        else if (uibmp_InAppDescription != null)
        {
            uibmp_InAppDescription.gameObject.SetActive(false);
        }
		else if (tmpro_InAppDescription != null)
		{
			tmpro_InAppDescription.gameObject.SetActive(false);
		}

		if (text_InAppPrice != null) {

			text_InAppPrice.gameObject.SetActive(false);

		} else if (uibmp_InAppPrice != null) {

			uibmp_InAppPrice.gameObject.SetActive(false);

		}
		else if (tmpro_InAppPrice != null)
		{
			tmpro_InAppPrice.gameObject.SetActive(false);
		}

		if (text_InAppOwnedText != null) {

			text_InAppOwnedText.gameObject.SetActive (false);

		} else if (uibmp_InAppOwnedText != null) {

			uibmp_InAppOwnedText.gameObject.SetActive (false);

		}
		else if (tmpro_InAppOwnedText != null)
		{
			tmpro_InAppOwnedText.gameObject.SetActive(false);
		}



		if (text_InAppNotOwnedText != null) {

			text_InAppNotOwnedText.gameObject.SetActive (false);

		} else if (uibmp_InAppNotOwnedText != null) {

			uibmp_InAppNotOwnedText.gameObject.SetActive (false);

		}
		else if (tmpro_InAppNotOwnedText != null)
		{
			tmpro_InAppNotOwnedText.gameObject.SetActive(false);

		}



		if(InAppOwnedImage != null){			
			InAppOwnedImage.SetActive(false);
		}

		if(InAppNotOwnedImage != null){
			InAppNotOwnedImage.SetActive(false);
		}

		if (InAppSelectedImage != null) {
			InAppSelectedImage.SetActive (false);
		}

    }

	
}
