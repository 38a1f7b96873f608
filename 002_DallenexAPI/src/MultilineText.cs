/*
 * Shows text as several stacked lines. Each line is its own child tk2dTextMesh, styled from the
 * hidden coreField. UpdateText word-wraps the input at maxLineChars and calls Commit. Commit
 * destroys the old line objects, builds one per "\n" line, shrinks them when there are more than
 * maxLines, and places them by align.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MultilineText : MonoBehaviour
{
	public tk2dTextMesh coreField;

	public string text = string.Empty;
	public MultilineVerticalAlign align;
	public float lineHeight = 3;
	public int maxLineChars = 16;
	public int maxLines = 3;

	void Awake()
	{
		// If no text mesh is assigned, one is added to this object to act as the style source.
		if(coreField == null)
		{
			gameObject.AddComponent<tk2dTextMesh>();
			coreField = gameObject.GetComponent<tk2dTextMesh>();
		}
	}

	void Start()
	{
		Commit();
	}

	public void UpdateText(string newText)
	{
		// Splits on single spaces, and each word counts its length plus one. With maxLineChars 16,
		// "YOU DON'T HAVE ENOUGH" runs 4, 10, 15, 22. The break falls before ENOUGH, giving "YOU
		// DON'T HAVE\nENOUGH". A word longer than the limit keeps a line to itself and is never
		// split.
		string[] parts = newText.Split(" "[0]);
		int curLength = 0;
		newText = string.Empty;

		for(int i = 0; i < parts.Length; i++)
		{
			curLength += (parts[i].Length + 1);
			if(curLength > maxLineChars)
			{
				newText += "\n";
				curLength = parts[i].Length + 1;
			}
			else if(i != 0)
			{
				newText += " ";
			}
			newText += parts[i];
		}

		text = newText;

		Commit();
	}

	public void Commit()
	{
		DestroyExtraFields();

		if(coreField != null)
		{
			// The core field is never drawn. Only its font, colours, anchor, kerning and scale are
			// used.
			coreField.GetComponent<MeshRenderer>().enabled = false;

			string[] lineParts = text.Split("\n"[0]);

			int numLines = lineParts.Length;

			float factor = 1;
			if(numLines > maxLines)
			{
				// Example: 5 lines with maxLines 3 give a factor of 5/3. Line height 3 becomes
				// 1.8, and each line's scale is divided by the same factor.
				factor = (float)numLines / (float)maxLines;
			}

			List<tk2dTextMesh> lines = new List<tk2dTextMesh>();
			float realLineHeight = lineHeight / factor;
			// This is the distance from the first line's y to the last line's y, and it is used to
			// shift MIDDLE and BOTTOM.
			float fieldHeight = (numLines - 1) * realLineHeight;

			for(int i = 0; i < numLines; i++)
			{
				GameObject newObj = new GameObject("MultilineText"+i);
				newObj.transform.parent = this.transform;
				newObj.transform.localScale = Vector3.one;
				newObj.transform.localRotation = Quaternion.identity;
				newObj.layer = coreField.gameObject.layer;
				tk2dTextMesh comp = newObj.AddComponent<tk2dTextMesh>();

				// Each component is only added when it is missing, so there is never a second
				// renderer or filter.
				if (newObj.GetComponent<MeshRenderer>() == null) newObj.AddComponent(typeof(MeshRenderer));
				if (newObj.GetComponent<MeshFilter>() == null) newObj.AddComponent(typeof(MeshFilter));
				newObj.GetComponent<MeshRenderer>().material = coreField.font.material;

				comp.maxChars = maxLineChars;
				comp.useGradient = coreField.useGradient;
				comp.color = coreField.color;
				comp.color2 = coreField.color2;
				comp.anchor = coreField.anchor;
				comp.font = coreField.font;
				comp.kerning = coreField.kerning;
				comp.scale = coreField.scale / factor;

				comp.text = lineParts[i];
				comp.Commit();

				lines.Add(comp);
			}

			int lineCount = lines.Count;

			switch(align)
			{
				case MultilineVerticalAlign.TOP:
				
					for(int i = 0; i < lineCount; i++)
					{
						GameObject lineObj = lines[i].gameObject;
						lineObj.transform.localPosition = new Vector3(0, -i * realLineHeight, 0);
					}
				break;

				case MultilineVerticalAlign.MIDDLE:

					for(int i = 0; i < lineCount; i++)
					{
						GameObject lineObj = lines[i].gameObject;
						lineObj.transform.localPosition = new Vector3(0, -i * realLineHeight + fieldHeight / 2, 0);
					}
				break;

				case MultilineVerticalAlign.BOTTOM:

					for(int i = 0; i < lineCount; i++)
					{
						GameObject lineObj = lines[i].gameObject;
						lineObj.transform.localPosition = new Vector3(0, -i * realLineHeight + fieldHeight, 0);
					}
				break;
			}
		}
	}

	private void DestroyExtraFields()
	{
		// GetComponentsInChildren includes this object, so the check below keeps it. A coreField
		// on a child object would be destroyed along with the lines.
		tk2dTextMesh[] comps = this.GetComponentsInChildren<tk2dTextMesh>();

		for(int i = 0; i < comps.Length; i++)
		{
			if(comps[i].gameObject != this.gameObject)
			{
				// In the editor, objects are removed at once. In a player, Destroy defers removal,
				// so the old lines still exist for the rest of that frame.
				if(Application.isEditor)
				{
					DestroyImmediate(comps[i].gameObject);
				}
				else
				{
					Destroy(comps[i].gameObject);
				}
			}
		}
	}

	//context menu shortcuts for quick testing and not wasting time
	[ContextMenu("Test")]
	public void Test()
	{
		// Run from the component's context menu to see a long sentence wrap at maxLineChars.
		string str = "You don't have enough coins for that, play to earn more!";
		UpdateText(str.ToUpper());
	}

	[ContextMenu("Test2")]
	public void Test2()
	{
		string str = "The name of your product.";
		UpdateText(str.ToUpper());
	}
}
