/*
 * Keeps a growable array of materials and checks membership by material name.
 */
using System.Collections;
using UnityEngine;

public class TextureResourcesManager : MonoBehaviour {

	public Material[] lstMaterials;

	/// <summary>
	/// The array must already exist; it is copied into a list, the new material is appended, and
	/// the array is rebuilt one longer.
	/// </summary>
	public void addMaterial(Material newMaterial) {
		ArrayList newLstMaterials = new ArrayList ();
		for (int i = 0; i < lstMaterials.Length; i++) {
			newLstMaterials.Add(lstMaterials[i]);
		}
		newLstMaterials.Add (newMaterial);
		lstMaterials = new Material[newLstMaterials.Count];
		for (int i = 0; i < newLstMaterials.Count; i++) {
			lstMaterials[i] = (Material) newLstMaterials[i];
		}
	}

	/// <summary>
	/// Matches by name only, so a different instance with the same name counts as present; a null
	/// or empty array gives false.
	/// </summary>
	public bool chackIfAlreadyExists(Material material) {
		bool result = false;
		if (lstMaterials == null || lstMaterials.Length == 0) {
			result = false;
		} else {
			for (int i = 0; i < lstMaterials.Length; i++) {
				if (lstMaterials [i].name == material.name) {
					return true;
				}
			}
		}
		return result;
	}
}
