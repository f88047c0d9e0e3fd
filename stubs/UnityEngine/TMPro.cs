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
	public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16 }
	public class TMP_FontAsset : Object { }

	public class TMP_Text : MaskableGraphic
	{
		[SerializeField] string m_text = string.Empty;
		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
		public float fontSize { get; set; } = 36f;
		public float fontSizeMin { get; set; } = 18f;
		public float fontSizeMax { get; set; } = 72f;
		public bool enableAutoSizing { get; set; }
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public FontStyles fontStyle { get; set; }
		public TMP_FontAsset font { get; set; }
		public bool richText { get; set; } = true;
		public bool enableWordWrapping { get; set; } = true;
		public float characterSpacing { get; set; }
		public float preferredWidth { get { return m_text.Length * fontSize * 0.5f; } }
		public float preferredHeight { get { return fontSize * 1.2f * m_text.Split('\n').Length; } }
		public void SetText(string sourceText) { text = sourceText; }
		public void SetText(StringBuilder sourceText) { text = sourceText == null ? string.Empty : sourceText.ToString(); }
		public void SetText(string format, float arg0) { text = string.Format(format.Replace("{0}", "{0:0.##}"), arg0); }
		public void ForceMeshUpdate() { }
	}

	public class TextMeshProUGUI : TMP_Text { }
	public class TextMeshPro : TMP_Text { }
}
