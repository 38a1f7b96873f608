/*
 * A lazily built singleton that tracks one active close-up camera. Switching to a camera hides the
 * previous close-up and disables the main camera; resetting hides the close-up and enables the
 * main camera again.
 */
using UnityEngine;

/// <summary>
/// Switches the battle view between the main game camera and a close-up camera.
/// </summary>
public class CameraManager
{
	private static CameraManager instance;

	public Camera mainGameCam;
	private Camera currentCam;

	public static CameraManager GetInstance()
	{
		// The instance is rebuilt once the stored main camera is destroyed. The new one takes
		// Camera.main again and forgets the current close-up camera.
		if (instance == null || instance.mainGameCam == null)
		{
			instance = new CameraManager();
			instance.mainGameCam = Camera.main;
		}
		return instance;
	}

	public void ChangeToCamera(Camera cam)
	{
		if (currentCam != null && currentCam != cam) currentCam.gameObject.SetActive(false);
		currentCam = cam;
		cam.gameObject.SetActive(true);
		DisableMainCamera();
	}

	public void ResetCamera()
	{
		if (currentCam != null) currentCam.gameObject.SetActive(false);
		currentCam = null;
		EnableMainCamera();
	}

	public void EnableMainCamera()
	{
		mainGameCam.enabled = true;
	}

	public void DisableMainCamera()
	{
		mainGameCam.enabled = false;
	}
}
