/*
 * Keeps an orthographic camera showing mFixedWidth world units across, recomputing its size in
 * Update only when the screen resolution changes.
 */
using UnityEngine;

public class CameraResize : MonoBehaviour 
{
	public float mFixedWidth = 6.4f;

	public Camera mCamera;

	private Vector2 mLastScreenSize;

	private void Awake() 
	{
		// With no camera assigned in the inspector the main camera is used.
		if (mCamera == null)
			mCamera = Camera.main;
		mLastScreenSize = new Vector2(Screen.width, Screen.height);
	}

	private void Update() 
	{
		Vector2 res = new Vector2(Screen.width, Screen.height);

		if (mLastScreenSize != res) 
		{
			mLastScreenSize = res;
			UpdateCameraInfo (mCamera);
		}
	}
	public void UpdateCameraInfo (Camera camera)
	{
		// A 1080x1920 screen gives aspect 1.78, height 11.38 units, orthographic size 5.69.
		float aspect = Screen.height * 1.0f / Screen.width;

		float size = aspect * mFixedWidth;

		camera.orthographicSize = size / 2.0f;
	}
}
