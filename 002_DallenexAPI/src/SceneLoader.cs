/*
 * A lazily created singleton that survives scene loads and switches scenes through a "Loading"
 * scene. LoadScene records the target scene and loads Loading, and GoToNextScene is a coroutine
 * that then loads the recorded scene asynchronously. When isCheckingRes is set, the game pauses
 * while the screen is narrower than 5:4. Pause and resume each act only on a change of state,
 * opening or closing the PausedMenu overlay, posting a message, and muting or restoring sound.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using UnityEngine; 

public class SceneLoader : MonoBehaviour
{
	public string queueScene = "Cave"; 
	public bool isCheckingRes;
	private bool isPaused;
	
	private  bool tempSoundToggle;
	
	private static SceneLoader instance;
	
	public static SceneLoader GetInstance() 
	{ 
		if(instance == null) 
		{ 
			GameObject go = new GameObject();
			go.name = "SceneLoader";
			instance = go.AddComponent<SceneLoader>();
			
			DontDestroyOnLoad(go);
		}
		return instance;
	}
	
	void Start()
	{
	}

	public  void LoadScene(String scene)
	{
		queueScene = scene;
		Application.LoadLevel("Loading");
	}
			
	public IEnumerator GoToNextScene() 
	{
		Debug.Log ("[BM].GoToNextScene");
		// The time scale is reset to 1 first because WaitForSeconds counts scaled time and would
		// never finish at a time scale of 0.
		Time.timeScale = 1;
		yield return new WaitForSeconds( 0.5f ); //really give buffers time to free
		
		Resources.UnloadUnusedAssets();

		AsyncOperation async = Application.LoadLevelAsync(queueScene);
		yield return async;
		while(!async.isDone)
		{
			yield return null;
		}
		
		
		Debug.Log ("[BM] SceneLoader LOADED");
	}
	
	void Update()
	{
		if(isCheckingRes)
		{
			float currentAspect = (float)(Screen.width) / (float)(Screen.height);
			// For example, 768 by 1024 gives 0.75 and pauses, while 1024 by 768 gives 1.33 and
			// resumes.
			if(currentAspect < 1.25f)
			{
				PauseApp();
			}
			else
			{
				ResumeApp();
			}
		}
	}
	
	void PauseApp()
	{
		if(isPaused == false)
		{
			isPaused = true;
			
			bool openMenu = true;
			if(WindowManager2.GetInstance().currentWindow != null)
			{
				if(WindowManager2.GetInstance().currentWindow.name == "PausedMenu")
				{
					openMenu = false;
				}
			}
			
			if(openMenu)
            	WindowManager2.GetInstance().OpenWindowOverlay("PausedMenu");
            
			Messenger.postMessage(GameMessageType.OnGamePaused);
			
			// The sound state is saved before muting so that ResumeApp restores it rather than
			// forcing sound on.
			tempSoundToggle = GlobalSoundManager.GetInstance().isSoundOn;
			GlobalSoundManager.GetInstance().ToggleSound(false);
		}
	}
	
	void ResumeApp()
	{
		if(isPaused)
		{
			isPaused = false;
			
			if(WindowManager2.GetInstance().currentWindow != null)
			{
				if(WindowManager2.GetInstance().currentWindow.name == "PausedMenu")
				{
					WindowManager2.GetInstance().CloseWindow();
				}
			}
			
            Messenger.postMessage(GameMessageType.OnGameResumed);
			
			GlobalSoundManager.GetInstance().ToggleSound(tempSoundToggle);
		}
	}
}
