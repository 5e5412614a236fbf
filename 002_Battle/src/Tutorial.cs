using UnityEngine;

/// <summary>
/// The tutorial speech window (Prefab/Tutorial/Tutorial): OpenTutorial puts one under a parent,
/// SetInfo sets its text.
/// </summary>
public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// The z rotation of a tutorial arrow in degrees.
	/// </summary>
	public enum ArrowRotation
	{
	}

	public UILabel info;

	public static Tutorial OpenTutorial(Vector3 pos, GameObject parent)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/Tutorial/Tutorial"));
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go.GetComponent<Tutorial>();
	}

	public void SetInfo(string text)
	{
		info.text = text;
	}
}
