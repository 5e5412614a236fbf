using System;
using UnityEngine;

/// <summary>
/// The limited discount offer of a dragon's egg (with its jewels).
/// </summary>
public class LimitedDiscountCharaDialog : LimitedDiscountDialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UISprite _egg;

	public void Initalize(long startTime, long endTime, LimitedTimeManager.LimitedDiscountInfo info, Action<bool> callback)
	{
		Show(endTime, info.availableJewel, LimitedTimeManager.GetLimitedDiscountPriceInfo(info.masterID));
		_name.text = Dinosaur.GetMasterData(info.availableEgg).name;
		_egg.spriteName = Dinosaur.GetEggName(info.availableEgg);
	}
}
