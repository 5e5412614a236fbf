using UnityEngine;

public static class TextUtil
{
	/// <summary>
	/// Splits the text at separator and puts each part into a copy of labelPrefab under the table.
	/// </summary>
	public static void LoadTextToUITable(UITable table, GameObject labelPrefab, TextAsset text, char separator)
	{
		foreach (string part in text.text.Split(separator))
		{
			NGUITools.AddChild(table.gameObject, labelPrefab).GetComponent<UILabel>().text = part.Trim();
		}
		table.Reposition();
	}
}
