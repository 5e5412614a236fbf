using System.Collections.Generic;
using UnityEngine;

namespace UI.Util
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The object's direct children; inactive ones only with includeInactive.
		/// </summary>
		public static List<GameObject> GetChildren(this GameObject gameObject, bool includeInactive)
		{
			List<GameObject> children = new List<GameObject>();
			foreach (Transform child in gameObject.transform)
			{
				if (includeInactive || child.gameObject.activeSelf)
				{
					children.Add(child.gameObject);
				}
			}
			return children;
		}
	}
}
