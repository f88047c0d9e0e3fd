// The tutorial scene: the arrows that point the player at each step's control.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>A pulsing arrow on each tutorial panel: up and down on the throttle and speed steps,
		/// side to side on the tab and stick steps, turning on the pause step, where it lies turned to
		/// point at the pause button.</summary>
		static void BuildTutorialArrows(TutorialConfigSet tutorial)
		{
			for (int i = 0; i < tutorial.TutorialObjs.Length; i++)
			{
				TutorialArrowPulse arrow = UI<TutorialArrowPulse>("Arrow", tutorial.TutorialObjs[i].transform);
				arrow.movementType = i == 4 ? MovementType.Rotation : MovementType.Position;
				arrow.animModes = i == 0 || i == 2 ? AnimationModes.Vertical : AnimationModes.Horizontal;
				arrow.Offset = 20f;
				if (i == 4) arrow.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			}
		}
	}
}
