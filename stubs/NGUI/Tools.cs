// Stand-in for NGUI's helpers (NGUITools, NGUIText, Localization): Localization reads the Resources text file "Localization" (CSV: KEY,first language,...).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A null parent throws in this stub, while NGUI's AddChild skips the parenting when the parent
	/// is null.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab, parent.transform);
		go.layer = parent.layer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount != 0)
		{
			var child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}
}

public static class NGUIText
{
	static readonly Regex symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

	public static string StripSymbols(string text)
	{
		return text == null ? null : symbols.Replace(text, "");
	}
}

public static class Localization
{
	static Dictionary<string, string> dictionary;

	internal static void Forget()
	{
		dictionary = null;
	}

	public static string Get(string key)
	{
		if (dictionary == null)
		{
			var d = new Dictionary<string, string>();
			var asset = Resources.Load<TextAsset>("Localization");
			if (asset != null)
			{
				var rows = Csv(asset.text);
				// This stub always reads the first language column, while NGUI's Localization
				// reads the column of the selected language.
				for (int i = 1; i < rows.Count; i++)
					if (rows[i].Count > 1 && rows[i][0] != "")
						d[rows[i][0]] = rows[i][1].Replace("\\n", "\n");
			}
			dictionary = d;
		}
		return key != null && dictionary.TryGetValue(key, out var v) ? v : key;
	}

	static List<List<string>> Csv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			if (quoted)
			{
				if (ch != '"')
					cell.Append(ch);
				else if (i + 1 < text.Length && text[i + 1] == '"')
					cell.Append(text[++i]);
				else
					quoted = false;
			}
			else if (ch == '"')
				quoted = true;
			else if (ch == ',' || ch == '\n')
			{
				row.Add(cell.ToString());
				cell.Clear();
				if (ch == '\n')
				{
					rows.Add(row);
					row = new List<string>();
				}
			}
			else if (ch != '\r')
				cell.Append(ch);
		}
		row.Add(cell.ToString());
		rows.Add(row);
		return rows;
	}
}
