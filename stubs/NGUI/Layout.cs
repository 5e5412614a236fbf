// Stand-in for NGUI's layout (UIGrid, UITable, UIScrollView): Reposition places the active children in cells by child order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal
	}

	public Arrangement arrangement;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public List<Transform> GetChildList()
	{
		return transform.children.FindAll(t => t.gameObject.activeSelf);
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (var t in GetChildList())
		{
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UITable : MonoBehaviour
{
	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		float x = 0;
		foreach (var t in transform.children.FindAll(c => c.gameObject.activeSelf))
		{
			t.localPosition = new Vector3(x, 0, t.localPosition.z);
			var w = t.gameObject.GetComponents<UIWidget>();
			x += w.Length > 0 ? w[0].width : 0;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Does nothing in this stub, unlike NGUI, which moves the scroll view's content back to its
	/// start.
	/// </summary>
	public void ResetPosition()
	{
	}
}
