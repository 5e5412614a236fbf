// Stand-in for NGUI's layout (UIGrid, UITable, UIScrollView): Reposition places the active children in cells by child order.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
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
		var list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (var t in list)
		{
			bool h = arrangement == Arrangement.Horizontal;
			t.localPosition = new Vector3(cellWidth * (h ? x : y), -cellHeight * (h ? y : x), t.localPosition.z);
			maxX = Math.Max(maxX, h ? x : y);
			maxY = Math.Max(maxY, h ? y : x);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		float fx = maxX * cellWidth * ((int)pivot % 3 * 0.5f), fy = -maxY * cellHeight * ((int)pivot / 3 * 0.5f);
		foreach (var t in list)
			t.localPosition = t.localPosition - new Vector3(fx, fy, 0);
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		float x = 0, y = 0, rowHeight = 0;
		int col = 0;
		foreach (var t in transform.children.FindAll(c => c.gameObject.activeSelf))
		{
			var w = t.gameObject.GetComponents<UIWidget>();
			float cw = (w.Length > 0 ? w[0].width : 0) + padding.x * 2, ch = (w.Length > 0 ? w[0].height : 0) + padding.y * 2;
			t.localPosition = new Vector3(x + padding.x, -y - padding.y, t.localPosition.z);
			x += cw;
			rowHeight = Math.Max(rowHeight, ch);
			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				x = 0;
				y += rowHeight;
				rowHeight = 0;
			}
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}
