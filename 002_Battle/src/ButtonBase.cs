using UnityEngine;

/// <summary>
/// A button: a tap sends ButtonMessageReceiver(its name) to the nearest object above it that
/// receives it; ChangeColor tints its widgets.
/// </summary>
public class ButtonBase : MonoBehaviour
{
	protected GameObject _root;
	protected Color[] imageColor;
	protected Color pushColor = new Color(0.6f, 0.6f, 0.6f, 1f);
	protected Color normalColor = Color.white;

	void Awake()
	{
		for (Transform t = transform.parent; t != null && _root == null; t = t.parent)
		{
			foreach (MonoBehaviour behaviour in t.GetComponents<MonoBehaviour>())
			{
				if (behaviour.GetType().GetMethod("ButtonMessageReceiver", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
				{
					_root = t.gameObject;
					break;
				}
			}
		}
		RegisterColor();
	}

	protected void Start()
	{
		RegisterColor();
	}

	void RegisterColor()
	{
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		imageColor = new Color[widgets.Length];
		for (int i = 0; i < widgets.Length; i++)
		{
			imageColor[i] = widgets[i].color;
		}
	}

	void OnClick()
	{
		if (_root != null)
		{
			_root.SendMessage("ButtonMessageReceiver", name, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Makes color the base colour of every widget of the button.
	/// </summary>
	public void InitColorRegister(Color color)
	{
		RegisterColor();
		for (int i = 0; i < imageColor.Length; i++)
		{
			imageColor[i] = color;
		}
	}

	public void ChangeColor(bool isDown)
	{
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length && i < imageColor.Length; i++)
		{
			widgets[i].color = imageColor[i] * (isDown ? pushColor : normalColor);
		}
	}
}
