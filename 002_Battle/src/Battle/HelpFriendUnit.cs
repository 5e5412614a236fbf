/*
 * Fills one friend card on the friend-selection list from a PlayerFriendData: name, player level,
 * dragon icon, level, attribute and rarity, leader skill, the friend or non-friend frame, and the
 * favorite icon. Initalize must be called before the card is used, because it stores the root
 * object and data that both SetFriendUnit and ButtonMessageReceiver read. When the card's button
 * reports a press, ButtonMessageReceiver plays a select sound and passes the stored data to the
 * root's GoToOrganizeConfirm through SendMessage.
 */
using UnityEngine;
using Battle;
using DinosaurLib;

namespace Battle
{
// フレンド選択画面のフレンドアイテム
internal class HelpFriendUnit : MonoBehaviour
{
	// Inspector
	public UILabel friendName;
    public UILabel friendLv;
    public UILabel friendDragonLv;
    public UISprite dragonImage;
    public UISprite attribute;
    public UILabel NoSkillCap;
    public GameObject noFriendFrame;
    public UILabel LeaderSKillName;
    public UILabel info;
    public UISprite friendCap;

	// 独自
	private GameObject _root;
	private PlayerFriendData _playerFriendData;		

	public enum FriendStatus
	{
		Friend,
		NoFriend
	}

    [SerializeField]
	private UISprite friendLeaderRarity;
	const string RarityStringFormat = "Icon_Sim_Dlg_NumberRarity{0}";
	public const string PREFAB_PATH = "Prefab/Adventure/HelpFriendItem";
	private FriendStatus _friendStatus;
	public UISprite _favoriteIcon;

	/// <summary>
	/// Stores all three values before calling SetFriendUnit, which reads them at once; _root is
	/// kept for the later button press.
	/// </summary>
	public void Initalize(PlayerFriendData playerFriendData, GameObject root, FriendStatus status){
		this._root = root;
		this._playerFriendData = playerFriendData;
		this._friendStatus = status;

		this.SetFriendUnit ();
	}
	
	/// <summary>
	/// フレンドアイテムを設定
	/// </summary>
	private void SetFriendUnit(){
		this.friendName.text = _playerFriendData.friendName;

		// The icon variant depends on the generation worked out from the dragon's experience: the
		// first generation uses Battle1St and any other generation uses Battle2nd.
		Dinosaur.Generation generation = Dinosaur.CalcGenerationFromExp(this._playerFriendData.dragonExp);
        Dinosaur.DinoStatus dinoStatus = Dinosaur.DinoStatus.Battle1St;
        if(generation != Dinosaur.Generation.GENERATION_1ST)
        {
            dinoStatus = Dinosaur.DinoStatus.Battle2nd;
        }
        dragonImage.spriteName = Dinosaur.DinosaurIconName( this._playerFriendData.dragonMasId, dinoStatus );
        int dragonId = _playerFriendData.dragonMasId;
        attribute.spriteName = Dinosaur.AttributeIconName(Dinosaur.GetAttributeId(dragonId), Dinosaur.AttributeIconStatus.Thumbnail);
		this.friendLv.text = string.Format("{0}", CalcPlayerLv.CalcLv(this._playerFriendData.friendTotalExp));
        friendDragonLv.text = string.Format("Lv{0}", Dinosaur.CalcDinosaurLv( this._playerFriendData.dragonExp ));
        // The rarity enum is cast to int to fill the format, so rarity 3 gives the sprite name
        // "Icon_Sim_Dlg_NumberRarity3".
        this.friendLeaderRarity.spriteName = string.Format(RarityStringFormat, (int)Dinosaur.GetMasterData (_playerFriendData.dragonMasId).rarity);

        MasterDinosaur masterDino = Dinosaur.GetMasterData(dragonId);
        // A leader skill is shown only when the skill object exists and its id is non-zero;
        // otherwise the name shows "-" and the description is empty.
        if(masterDino.battleLeaderSkill != null && masterDino.battleLeaderSkillId != 0)
        {
            LeaderSKillName.text = masterDino.battleLeaderSkill.name;
            info.text = masterDino.battleLeaderSkill.info;
        }
        else
        {
            LeaderSKillName.text = "-";
            info.text = string.Empty;
        }
        
        // Only one side is hidden in each branch and nothing is turned back on here, so the
        // visible frame depends on the prefab starting with all of these objects active.
        if(_friendStatus == FriendStatus.Friend)
        {
            noFriendFrame.SetActive(false);
            NoSkillCap.gameObject.SetActive(false);
        }
        else
        {
            friendCap.gameObject.SetActive(false);
        }

		if (_playerFriendData.friendFavorite == 1) {
			this._favoriteIcon.enabled = true;

			Vector3 localPos = this.friendName.transform.localPosition;
			// Moves the name right by the icon width plus one pixel so the icon does not cover it;
			// for example, a name at x = 10 with a 30-wide icon moves to x = 41. Running
			// SetFriendUnit again would move it again.
			this.friendName.gameObject.transform.localPosition = new Vector3(localPos.x + this._favoriteIcon.width + 1, localPos.y, localPos.z);
		}
		else {
			this._favoriteIcon.enabled = false;
		}
	}
	
	/// <summary>
	/// buttonName is not checked, so any button on the card selects this friend; with no root set,
	/// nothing happens and no sound plays.
	/// </summary>
	private void ButtonMessageReceiver(string buttonName){
		if (this._root == null){
			return;
		}

		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);

		_root.SendMessage ("GoToOrganizeConfirm", _playerFriendData);
	}
	
}
}
