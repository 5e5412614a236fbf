using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The chest opening over the storage: the chest, then the tickets it held. OK hands back to the
/// storage, which stores the tickets.
/// </summary>
public class TreasureOpen : MonoBehaviour
{
	private const float OPEN_TIME = 1.0f;

	[SerializeField]
	private UISprite _treasureIcon;
	[SerializeField]
	private UILabel _tickets;

	private bool _opened;

	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	public IEnumerator StartOpenAnimation(List<int> ticketIds, int treasureId)
	{
		_opened = false;
		_treasureIcon.spriteName = string.Format("Icon_Sim_Str_Treasure{0:d2}", treasureId);
		_tickets.text = string.Empty;
		yield return new WaitForSeconds(OPEN_TIME);
		SoundManager.PlaySE(SoundManager.SE_TYPE.BATTLE_EGG_GET);
		_tickets.text = string.Join("\n", ticketIds.ConvertAll(id => DApiReceiverData.mastermTicketLists[id - 1].name));
		_opened = true;
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "OkBtn" && _opened)
		{
			_opened = false;
			GetComponentInParent<EggStorage>().OnOpenTresureFinish();
		}
	}
}
