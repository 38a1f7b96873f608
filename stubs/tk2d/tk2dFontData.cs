// Stand-in for 2D Toolkit's font data: only the material the font draws with (blank: no art).
using UnityEngine;

public class tk2dFontData
{
	public Material material = new Material();
}
