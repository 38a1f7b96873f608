using UnityEngine;

public class LoadingScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Moves on to the next scene as soon as this loading scene starts.
		StartCoroutine(SceneLoader.GetInstance().GoToNextScene());
	}
}
