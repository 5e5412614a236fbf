using UnityEngine;

/// <summary>
/// Input of the main map: a two-finger pinch zooms the map camera, as on the adventure map, while
/// boTwoTouchEnable allows it (it is off while a dialog slides in).
/// </summary>
public class InputDirector : MonoBehaviour
{
	public static bool boTwoTouchEnable = true;

	public float fMinZoomSize = 1.0f;
	public float fMaxZoomSize = 2.1f;
	private float fDistance;

	void Update()
	{
		if (!boTwoTouchEnable || Input.touchCount != 2)
		{
			return;
		}
		Touch[] tt = Input.touches;
		float distance = (tt[0].position - tt[1].position).magnitude;
		if (tt[0].phase == TouchPhase.Began || tt[1].phase == TouchPhase.Began)
		{
			fDistance = distance;
		}
		float def = distance - fDistance;
		fDistance = distance;
		if (Mathf.Abs(def) <= 1f)
		{
			return;
		}
		// Fingers moving apart make the size smaller, which zooms in.
		float size = Camera.main.orthographicSize - def * Time.deltaTime;
		size = size < fMinZoomSize ? fMinZoomSize : size > fMaxZoomSize ? fMaxZoomSize : size;
		Camera.main.orthographicSize = size;
		Camera.main.transform.localScale = new Vector3(size, size, size);
	}
}
