/*
 * Each late frame, fits this camera's viewport to the screen rectangle that sourceCamera (by
 * default the main camera) sees between two transforms, with orthographic size set to fullSize
 * times the height fraction.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	private void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	private void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 xy0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 xy1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen y grows upward, so bottomRight gives the bottom edge and the height is top
			// minus bottom.
			Rect rect = new Rect(
				xy0.x / Screen.width, xy1.y / Screen.height,
				(xy1.x - xy0.x) / Screen.width,
				(xy0.y - xy1.y) / Screen.height);
			
			float scale = fullSize * rect.height;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != scale) mCam.orthographicSize = scale;
		}
	}
}
