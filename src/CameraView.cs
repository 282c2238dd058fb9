/*
 * Renders the camera into a runtime texture shown on a UI panel. Each frame it either eases toward
 * a zoomed-out pose or slides toward the moveLeft side with a circular idle bob.
 */
using UnityEngine;

public class CameraView : MonoBehaviour
{
	public Camera cam;
	public UITexture panel;

	[SerializeField]
	private Vector2 range = new Vector2(-10, 10);
	[SerializeField]
	private float moveSpeed = 2.0f;
	public float idleMagnitude;
	public float idleSpeed;
	public float zoomSpeed = 1.0f;

	private Transform _transform;

	private Vector3 basePosition;

	private float timeOffset;

	public bool moveLeft;
	public Vector3 zoomOutPosition;
	public float zoomOutOrthoSize;
	public bool zoomOut;

	// Use this for initialization
	void Awake()
	{
		_transform = transform;
		basePosition = _transform.position;
		timeOffset = Random.Range(0f, Mathf.PI);

		// Create camera.targetTexture at runtime
		RenderTexture renderTexture = new RenderTexture(1920, 360, 24);
		cam.targetTexture = renderTexture;
		panel.mainTexture = renderTexture;
		cam.enabled = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (zoomOut)
		{
			// Lerping by zoomSpeed*deltaTime closes a fixed share of the gap each frame, e.g.
			// 1*0.02 closes 2%.
			_transform.localPosition = Vector3.Lerp(_transform.localPosition, zoomOutPosition, zoomSpeed * Time.deltaTime);
			cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, zoomOutOrthoSize, zoomSpeed * Time.deltaTime);
		}
		else
		{
			// Move Left or Right
			_transform.position = basePosition;
			float horizPosition = moveLeft ? range.x : range.y;
			_transform.position = Vector3.Lerp(_transform.position, new Vector3(horizPosition, _transform.position.y, _transform.position.z), moveSpeed * Time.deltaTime);
			// Storing the position before the bob lets the next frame start without it, so bob
			// offsets never accumulate.
			basePosition = _transform.position;
		
			// Add idle bob
			_transform.position += new Vector3(
				Mathf.Cos((timeOffset + Time.time) * idleSpeed) * idleMagnitude,
				Mathf.Sin((timeOffset + Time.time) * idleSpeed) * idleMagnitude,
				0);
		}
	}
}
