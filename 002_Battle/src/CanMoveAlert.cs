using UnityEngine;

/// <summary>
/// Bobs an arrow around its centre, up and down with upDown set, else left and right.
/// </summary>
public class CanMoveAlert : MonoBehaviour
{
	const float MOVE_RANGE = 10f;
	const float MOVE_SPEED = 6f;

	public bool upDown = true;

	private Vector3 _centerPos;

	void Start()
	{
		_centerPos = transform.localPosition;
	}

	public void UpdateCenterPos(Vector3 pos)
	{
		_centerPos = pos;
		transform.localPosition = pos;
	}

	void Update()
	{
		float d = Mathf.Sin(Time.time * MOVE_SPEED) * MOVE_RANGE;
		transform.localPosition = _centerPos + (upDown ? new Vector3(0f, d, 0f) : new Vector3(d, 0f, 0f));
	}
}
