// Stand-in for the Standard Assets image effects: DepthOfField, kept as settings only (nothing is drawn here).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>The depth of field effect on a camera; focalTransform is the object kept in focus.</summary>
	public class DepthOfField : MonoBehaviour
	{
		public Transform focalTransform;
	}
}
