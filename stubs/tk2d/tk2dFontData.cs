// Stand-in for 2D Toolkit's font data: only the material the font draws with.
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
	public Material material;
}
