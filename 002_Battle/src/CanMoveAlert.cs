using UnityEngine;

/// <summary>
/// Bobs an arrow around its centre, up and down with upDown set, else left and right.
/// </summary>
public class CanMoveAlert : MonoBehaviour
{
	public bool upDown = true;
	public float moveRange = 10f;
	public float moveSpeed = 6f;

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
		float d = Mathf.Sin(Time.time * moveSpeed) * moveRange;
		transform.localPosition = _centerPos + (upDown ? new Vector3(0f, d, 0f) : new Vector3(d, 0f, 0f));
	}
}
