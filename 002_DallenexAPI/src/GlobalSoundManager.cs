/*
 * Keeps one persistent sound manager that holds the on/off setting, saves it in PlayerPrefs and
 * applies it through the global AudioListener volume. PlayClip plays clips on the AudioSource that
 * Awake adds, and only while sound is on.
 */
using UnityEngine;

public class GlobalSoundManager : MonoBehaviour
{
    public bool isSoundOn = true;
    private static GlobalSoundManager instance;

	public static GlobalSoundManager GetInstance()
	{
        // Created on first request and kept across scene loads.
        if (instance == null)
		{
            GameObject go = new GameObject("GlobalSoundManager");
            instance = go.AddComponent<GlobalSoundManager>();
            DontDestroyOnLoad(go);
		}
        return instance;
	}

    void Awake()
    {
        // The first instance is kept, but every instance still adds an AudioSource and applies the
        // saved setting.
        if (instance == null)
        {
            instance = this;
        }
        gameObject.AddComponent<AudioSource>();
        Init();
    }

    void Init()
    {
        // A missing preference defaults to 1, so sound starts on.
        ToggleSound(PlayerPrefs.GetInt("isSoundOn", 1) == 1);
    }

    public bool ToggleSound()
    {
        return ToggleSound(!isSoundOn);
    }

    public bool ToggleSound(bool isOn)
    {
        isSoundOn = isOn;
        PlayerPrefs.SetInt("isSoundOn", isSoundOn ? 1 : 0);
        // Volume 0 mutes all audio in the app, not just clips played here.
        AudioListener.volume = isSoundOn ? 1f : 0f;
        return isSoundOn;
    }

    public void PlayClip(AudioClip clip)
    {
        if (isSoundOn)
        {
            // The legacy audio shortcut returns the AudioSource added in Awake.
            audio.clip = clip;
            audio.Play();
        }
    }
}
