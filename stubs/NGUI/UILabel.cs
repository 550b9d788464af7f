// Stand-in for NGUI (2.x) UILabel: keeps its text; the size is measured from the visible characters.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public int lineWidth;

	// Size in local units (before the transform's scale): width of the longest line (half a unit a character,
	// colour codes such as [FFFF00] and [-] left out), height in lines.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = System.Text.RegularExpressions.Regex.Replace(text ?? "", @"\[([0-9A-Fa-f]{6}|-)\]", "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
