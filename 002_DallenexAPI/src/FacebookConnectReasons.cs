/*
 * Shows the Facebook intro text until the player is logged in to Facebook and the local user has a
 * Facebook ID, checking that each frame.
 */
using UnityEngine;

public class FacebookConnectReasons : MonoBehaviour {
	
	public tk2dTextMesh[] introText;
	public GameObject container;
	
	/// <summary>
	/// The last seen facebookReady value; Update rebuilds only when the current value differs.
	/// </summary>
	bool state;

	public bool facebookReady {
		get {
			return FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(DallenexAPI.DallenexClientAPI.instance.userManager.localUser.facebookID);
		}
	}

	void Update () {
		if(facebookReady == state) {
			return;
		}
		
		UpdateState();
	}

	void Start () {
		UpdateState();
	}

	void UpdateState () {
		state = facebookReady;
		
		string[] texts = DallenexOverlay.instance.extension.GetFacebookIntroText().Split(new string[]{"\r\n","/\n","\n","\\n"}, System.StringSplitOptions.None );
		for(int i=0; i<introText.Length; i++) {
			if(texts.Length > i) {
				introText[i].gameObject.SetActive(true);
				introText[i].text = texts[i];
				introText[i].Commit();
			}
			else {
				introText[i].gameObject.SetActive(false);
			}
		}
		
		// The container shows only while Facebook is not ready.
		container.SetActive(!state);
	}

}
