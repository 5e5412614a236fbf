using UnityEngine;
using DinosaurLib;

/// <summary>
/// One day of the daily bonus calendar: the day, its reward, and whether it is taken or today's.
/// </summary>
public class DailyBonusCard : MonoBehaviour
{
	[SerializeField] private UILabel _day;
	[SerializeField] private UILabel _value;
	[SerializeField] private UISprite _icon;
	[SerializeField] private GameObject _done;
	[SerializeField] private GameObject _today;
	[SerializeField] private GameObject _eggButton;

	private DailyBonusInfoDetail _detail;
	private int _index;

	private const string BONUS_ICON_SPRITE_NAME = "Icon_Sim_Dyl_BonusIcon{0}";

	/// <summary>
	/// index is the day's place in the table, todayCount the number of rewards taken.
	/// </summary>
	public void Initialize(DailyBonusInfoDetail detail, int index, int todayCount, bool isTodayDone)
	{
		_detail = detail;
		_index = index;
		_day.text = (index + 1).ToString();
		bool isEgg = detail.attribute == (int)Const.AttributeOfLogInBonus.OneTimeEgg;
		if (isEgg)
		{
			// For an egg, count is the dinosaur's id.
			_icon.spriteName = Dinosaur.GetEggName(detail.count);
			_value.text = Dinosaur.GetMasterData(detail.count).name;
		}
		else
		{
			_icon.spriteName = string.Format(BONUS_ICON_SPRITE_NAME, detail.attribute <= (int)Const.AttributeOfLogInBonus.Foods ? detail.attribute : detail.attribute - 7);
			_value.text = string.Format("{0:#,0}", detail.count);
		}
		_done.SetActive(index < todayCount);
		_today.SetActive(index == (isTodayDone ? todayCount - 1 : todayCount));
		_eggButton.SetActive(isEgg);
	}

	/// <summary>
	/// An egg's day shows the egg it gives.
	/// </summary>
	private void ButtonMessageReceiver(string val)
	{
		if (Dialog.BusyDialog()) return;

		switch (val)
		{
		case "EggButton":
			MainGUI.GetMainGUI().SetDailyBonusEggInfo(_detail.count, _index + 1);
			break;
		}
	}
}
