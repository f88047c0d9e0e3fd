// Stand-in for the Unity UI Extensions asset: UILineRenderer and UILineTextureRenderer, UI graphics that keep the points of their line.

namespace UnityEngine.UI.Extensions
{
	/// <summary>A line through Points (in the graphic's local space), LineThickness wide, corners joined as LineJoins says.</summary>
	public class UILineRenderer : MaskableGraphic
	{
		public enum JoinType
		{
			Bevel,
			Miter
		}

		[SerializeField] Vector2[] m_points = new Vector2[0];
		[SerializeField] float lineThickness = 2f;

		public JoinType LineJoins = JoinType.Bevel;

		public Vector2[] Points
		{
			get { return m_points; }
			set
			{
				m_points = value;
			}
		}

		public float LineThickness
		{
			get { return lineThickness; }
			set
			{
				lineThickness = value;
			}
		}
	}

	/// <summary>A textured line through Points (in the graphic's local space).</summary>
	public class UILineTextureRenderer : MaskableGraphic
	{
		[SerializeField] Vector2[] m_points = new Vector2[0];

		public Vector2[] Points
		{
			get { return m_points; }
			set
			{
				m_points = value;
			}
		}
	}
}
