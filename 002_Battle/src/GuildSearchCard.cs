/*
 * Shows a single guild search result. GuildSearch loads it from PB_PATH, calls Initalize with the
 * guild and a tap callback, renames it by index and fills its labels via setData. A button message
 * on the card returns the stored guild through the callback unless a dialog is busy.
 */
using System;
using UnityEngine;

/// <summary>
/// グリッドで被らないように名前を変更
///
/// ギルド検索カードに登録
/// </summary>
public class GuildSearchCard : MonoBehaviour
{
	/// <summary>
	/// Resources path that GuildSearch.SetSearchList loads to build each card.
	/// </summary>
	public const string PB_PATH = "Prefab/Guild/GuildSearchCard";
	GameObject _root;
	int _index;
	[SerializeField] UISprite _markIcon;
	[SerializeField] UISprite _titleMark;
	[SerializeField] UILabel _labelPointCardValue;
	[SerializeField] UILabel _labelNameCardValue;
	[SerializeField] UILabel _labelMemberValue;
	private Action<DinosaurLib.GuildBaseInfo> _callback;
	private DinosaurLib.GuildBaseInfo _guildInfo;
	public void Initalize(int index, GameObject root, DinosaurLib.GuildBaseInfo guildInfo, Action<DinosaurLib.GuildBaseInfo> callback){
		_root = root;
		_index = index;
		_guildInfo = guildInfo;
		_callback = callback;
	}

	void ButtonMessageReceiver(string val){
		DebugPlayMode.Log("ButtonMessageReceiver val:"+val);
		if(Dialog.BusyDialog()){
			return;
		}
		// With no callback set, taps are ignored.
		if(_callback != null)
			_callback(_guildInfo);
	}

	public void setData(int coatArms, string labelPointCardValue, string labelNameCardValue, string labelMemberValue, int titleMark){
		// Badge sprite names use a three-digit zero-padded number, so coatArms 7 gives Badge007.
		_markIcon.spriteName = string.Format ("Icon_Clan_Clan_Badge{0:d3}", coatArms);
		_labelPointCardValue.text = labelPointCardValue;
		_labelNameCardValue.text = labelNameCardValue;
		_labelMemberValue.text = labelMemberValue;
		// The title mark is hidden first and shown only for values 1 to 3, which also shifts the
		// name label 48 units right to make room.
		_titleMark.gameObject.SetActive (false);
		if (titleMark >= 1 && titleMark <= 3) {
			_titleMark.gameObject.SetActive (true);
			_titleMark.spriteName = string.Format ("Icon_Clan_Clan_TitleClan{0}", titleMark);
			var namePosition = _labelNameCardValue.transform.localPosition;
			namePosition.x += 48;
			_labelNameCardValue.transform.localPosition = namePosition;
		}
	}

	public void setName(string nameObject) {
		this.gameObject.name = nameObject;
	}
}
