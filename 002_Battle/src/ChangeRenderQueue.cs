using UnityEngine;

/// <summary>
/// Draws a non-NGUI renderer (a SpriteStudio sprite, a particle) at a given render queue, so it
/// can be put above a panel's widgets.
/// </summary>
public class ChangeRenderQueue : MonoBehaviour
{
	public void ChangeQueue(int queue)
	{
		GetComponent<Renderer>().material.renderQueue = queue;
	}
}
