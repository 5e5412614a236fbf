/*
 * Shows a progress value by clipping a panel over the foreground sprite, so that only the filled
 * fraction of the sprite's width stays visible.
 */
using UnityEngine;

public class ComProgressBar : MonoBehaviour
{
	[SerializeField]
	private UIPanel _panel;
	[SerializeField]
	private UISprite _background;
	[SerializeField]
	private UISprite _foreground;

	private float progress = 0.0f;

	public float value{
		get{
			return progress;
		}
		set{
			SetValue(value);
		}
	}
		
	public UISprite foregroundWidget{
		get{
			return _foreground;
		}
		set {
			SetForeground (value);
		}
	}

	void Start()
	{
	}

	/// <summary>
	/// Sets the foreground.
	/// </summary>
	/// <param name="value">Value.</param>
	void SetForeground(UISprite value)
	{
		_foreground = value;
	}

	/// <summary>
	/// Sets the value.
	/// </summary>
	/// <param name="value">Value.</param>
	void SetValue(float value)
	{
		progress = value;

		if(progress > 1.0f)
		{
			progress = 1.0f;
		}

		// The clip region is sized from the sprite's scaled size. Only values above 1 are clamped.
		// Example: width 200 and progress 0.25 give x = 50. The clip is moved 150 left, and a
		// non-center pivot adds half the width and half the height.
		float width = (float)_foreground.width * _foreground.transform.localScale.x;
		float height = (float)_foreground.height * _foreground.transform.localScale.y;

		float x = width * progress;

		if(_foreground.pivot == UIWidget.Pivot.Center)
		{
			_panel.baseClipRegion = new Vector4(-(width - x), 0.0f, width, height);
		}
		else
		{
			float half_width = width / 2.0f;
			float half_height = height / 2.0f;

			_panel.baseClipRegion = new Vector4(-(width - x) + half_width, -half_height, width, height);
		}
	}
}
