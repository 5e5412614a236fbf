/*
 * On start, when the language is Japanese, gives each listed label the reference label's font;
 * other languages leave fonts unchanged.
 */
using UnityEngine;

public class LanguageFontChanger: MonoBehaviour {
	[SerializeField] UILabel originalLable;
	[SerializeField] UILabel[] changeLables;

	// Use this for initialization
	void Start() {
		if (DinosaurLib.Util.GetLanguage() == DinosaurLib.Util.Language.Japanese) {
			// Either field left unassigned in the Inspector skips the copy.
			if (changeLables != null && originalLable != null) {
				foreach (UILabel changeLable in changeLables) {
					if (changeLable != null) {
						changeLable.ambigiousFont = originalLable.ambigiousFont;
					}
				}
			}
		}
	}
}
