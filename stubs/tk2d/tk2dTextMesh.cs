// Stand-in for 2D Toolkit's text mesh: it keeps its settings, and Commit shows the text as the
// screen would, by printing "NAME: text"; its mesh (on the MeshFilter and MeshRenderer it requires, as in tk2d) stays blank.
using System;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = string.Empty;
	public Color color { get; set; } = Color.white;
	public Color color2 { get; set; } = Color.white;
	public bool useGradient { get; set; }
	public Vector3 scale { get; set; } = Vector3.one;
	public TextAnchor anchor { get; set; }
	public int maxChars { get; set; } = 16;
	public tk2dFontData font { get; set; } = new tk2dFontData();
	public bool kerning { get; set; }

	public void Commit()
	{
		// The text's mesh is made on the first commit, as tk2d does (blank: no glyphs here).
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter.sharedMesh == null) filter.sharedMesh = new Mesh();
		Console.WriteLine(name + ": " + text);
	}
}
