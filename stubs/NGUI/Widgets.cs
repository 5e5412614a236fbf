// Stand-in for NGUI's widgets and panels (UIWidget, UILabel, UISprite, UIAtlas, UIPanel, UIAnchor, UIRoot): they hold what they show; the harness dump reads them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Center
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// Empty in this stub, so the size stays as set; NGUI resizes the widget to its sprite's or
	/// text's natural size.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = new Color(0, 0, 0, 1);
	public int fontSize = 16;
	public Object ambigiousFont;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
}

public class UISpriteData
{
	public string name;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue
	{
		Automatic,
		Explicit
	}

	public RenderQueue renderQueue;
	public int startingRenderQueue = 3000;
	public Vector4 baseClipRegion;

	public Vector4 finalClipRegion => baseClipRegion;
}

public class UIAnchor : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}
