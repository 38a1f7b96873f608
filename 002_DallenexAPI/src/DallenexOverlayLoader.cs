/*
 * Sets and commits the loading text that a loading overlay shows.
 */
using UnityEngine;

public class DallenexOverlayLoader : MonoBehaviour {
	public tk2dTextMesh loadingText;

	public void SetLoadingMessage(string text) {
		loadingText.text = text;
		loadingText.Commit();
	}
}
