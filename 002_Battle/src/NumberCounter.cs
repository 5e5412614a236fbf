/*
 * A floating text label. Initalize sets its text, size and green colour, and Start hooks the
 * UITweener's finish event so the label destroys itself once its tween ends.
 */
using UnityEngine;

public class NumberCounter : MonoBehaviour {
    public const string PF = "Prefab/Item/NumberCounter";

    /// <summary>
    /// The 0–255 components 163, 255 and 118 are scaled into Unity's 0–1 range.
    /// </summary>
    readonly Color HEAL_COLOR = new Color(163.0f / 255.0f, 1.0f, 118.0f / 255.0f, 1.0f);
	// Use this for initialization
	void Start () {
		UITweener uiTween = GetComponent<UITweener>();
		EventDelegate.Set(uiTween.onFinished, onFinishTween);
	}

	private void onFinishTween()
	{
		Destroy(this.gameObject);
	}

    public void Initalize(string str, int fontSize)
	{
		UILabel uiLabel = GetComponent<UILabel>();
        uiLabel.text = str;
        uiLabel.color = HEAL_COLOR;
        uiLabel.fontSize = fontSize;
	}
}
