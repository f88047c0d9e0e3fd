// Stand-in for Unity's engine: TextMesh Pro texts as state.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, Midline = 4098, MidlineLeft = 4097, MidlineRight = 4100
	}

	/// <summary>
	/// TMP_Text can be instantiated directly in this stub, unlike TextMesh Pro, where the class is
	/// abstract.
	/// </summary>
	public class TMP_Text : MaskableGraphic
	{
		[SerializeField] string m_text = string.Empty;
		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
		public float fontSize { get; set; } = 36f;
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public void SetText(string sourceText) { text = sourceText; }
		public void SetText(StringBuilder sourceText) { text = sourceText == null ? string.Empty : sourceText.ToString(); }
		public void SetText(string format, float arg0) { text = string.Format(format.Replace("{0}", "{0:0.##}"), arg0); }
	}

	public class TextMeshProUGUI : TMP_Text { }
	public class TextMeshPro : TMP_Text { }
}
