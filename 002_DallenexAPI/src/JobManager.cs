using UnityEngine;

/// <summary>
/// Runs coroutines that must outlive the object that starts them; kept across scenes.
/// </summary>
public class JobManager : MonoBehaviour
{
	private static JobManager _instance;

	public static JobManager instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("JobManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<JobManager>();
			}
			return _instance;
		}
	}
}
