using System;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The player's gifts: the friends' gifts that the gift movie lists, the prizes and rewards that
/// the main screen announces one at a time, and the server's receipt of each received gift.
/// </summary>
public class GiftManager : MonoBehaviour
{
	public enum GiftKind
	{
		Friend,
		LeaguePrize,
		LeaguePrizeDragon,
		GuildLeaguePrize,
		GuildPrizeDragon,
		InviteFriend,
	}

	private static GiftManager _giftManager;

	/// <summary>
	/// Set while a prize dialog is open, so no second one is announced over it.
	/// </summary>
	private bool _giftCheckNo = false;

	/// <summary>
	/// Each prize is announced once, also when its receipt failed.
	/// </summary>
	private readonly List<int> _notifiedGiftIds = new List<int>();

	private DApiAccess _api;
	private Action<bool> _sendGiftListCallBack;
	private int _sendGiftId;

	public static GiftManager GetGiftManager()
	{
		if (_giftManager == null)
		{
			GameObject go = new GameObject("GiftManager");
			DontDestroyOnLoad(go);
			_giftManager = go.AddComponent<GiftManager>();
		}
		return _giftManager;
	}

	void Awake()
	{
		_api = gameObject.AddComponent<DApiAccess>();
		_api.SetSendMsg(gameObject, "SendGiftListReceiver");
	}

	/// <summary>
	/// Opens the dialog of the first prize not announced yet; true while a prize dialog is open.
	/// </summary>
	public static bool NotificationMainGUI()
	{
		if (!StageDirectorWithServer.makeMapObjectLoadEnd)
		{
			return false;
		}
		GiftManager giftManager = GetGiftManager();
		if (giftManager._giftCheckNo)
		{
			return true;
		}
		foreach (GiftReceiveData data in DApiReceiverData.giftReceiveDatas)
		{
			if (data.giftKind == (int)GiftKind.Friend || giftManager._notifiedGiftIds.Contains(data.giftId))
			{
				continue;
			}
			giftManager._notifiedGiftIds.Add(data.giftId);
			switch ((GiftKind)data.giftKind)
			{
			case GiftKind.LeaguePrize:
				MainGUI.GetMainGUI().SetLeaguePrizeDialog(data);
				break;
			case GiftKind.LeaguePrizeDragon:
				MainGUI.GetMainGUI().SetLeaguePrizeDragonDialog(data);
				break;
			case GiftKind.GuildLeaguePrize:
				MainGUI.GetMainGUI().SetGuildLeaguePrizeDialog(data);
				break;
			case GiftKind.GuildPrizeDragon:
				MainGUI.GetMainGUI().SetGuildPrizeDragonDialog(data);
				break;
			case GiftKind.InviteFriend:
				// aValue is the side of the invitation: 1 the player invited, 2 the player was invited.
				MainGUI.GetMainGUI().SetInviteFriendRewardDialog(data, data.aValue);
				break;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The friends' gifts.
	/// </summary>
	public static List<GiftReceiveData> GetGiftList()
	{
		return DApiReceiverData.giftReceiveDatas.FindAll(data => data.giftKind == (int)GiftKind.Friend);
	}

	public static bool ExistsGiftList()
	{
		return GetGiftList().Count > 0;
	}

	public static bool ExistsActiveGiftList()
	{
		return GetGiftList().Exists(data => CheckGiftReceiveLimitDays(data.giftSendTime));
	}

	/// <summary>
	/// True while a gift sent at giftSendTime can still be received.
	/// </summary>
	public static bool CheckGiftReceiveLimitDays(DateTime giftSendTime)
	{
		return DinoDateTime.GetDinosaurPstTime() < giftSendTime.AddSeconds(DApiReceiverData.giftReceiveLimitTime);
	}

	public static void AddStoneGift(int stoneId, int count)
	{
		StoneUtil.AddStone(stoneId, count);
	}

	public void GiftCheckNo(bool checkNo)
	{
		_giftCheckNo = checkNo;
	}

	public void SetSendGiftListCallBack(Action<bool> callBack)
	{
		_sendGiftListCallBack = callBack;
	}

	public void DeleteSendGiftListCallBack()
	{
		_sendGiftListCallBack = null;
	}

	/// <summary>
	/// Tells the server that the gift is received; once it agrees, the gift leaves the player's list.
	/// The callback set before gets the result.
	/// </summary>
	public void SendGiftListNow(int giftId)
	{
		_sendGiftId = giftId;
		StartCoroutine(_api.SendGiftList(DApiReceiverData.playerData.playerNo, giftId));
	}

	private void SendGiftListReceiver(DApiAccessResult result)
	{
		bool success = result.code == DApiAccessResult.EnumResult.RECEV_OK;
		if (success)
		{
			DApiReceiverData.giftReceiveDatas.RemoveAll(data => data.giftId == _sendGiftId);
		}
		if (_sendGiftListCallBack != null)
		{
			_sendGiftListCallBack(success);
		}
	}
}
