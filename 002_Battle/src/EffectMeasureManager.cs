using System;
using System.Collections.Generic;

/// <summary>
/// Collects the effect-measure records (jewels gained, values spent, tickets used, daily bonuses)
/// until AccountManager takes them to send.
/// </summary>
public static class EffectMeasureManager
{
	public enum JewelAddKind
	{
		DailyBonus,
		FriendInvite,
		GiftMovieReward,
	}

	/// <summary>
	/// One record: category1 names the kind of record, category2 its sub kind; id, kind, count
	/// and value are that record's numbers.
	/// </summary>
	public class EffectMeasureData
	{
		public string category1 { get; set; }
		public string category2 { get; set; }
		public int id { get; set; }
		public int kind { get; set; }
		public int count { get; set; }
		public int value { get; set; }
		public DateTime time { get; set; }
	}

	private static List<EffectMeasureData> _pendingData = new List<EffectMeasureData>();

	private static void Add(string category1, string category2, int id, int kind, int count, int value)
	{
		_pendingData.Add(new EffectMeasureData { category1 = category1, category2 = category2, id = id, kind = kind, count = count, value = value, time = DinoDateTime.GetDinosaurPstTime() });
	}

	public static void AddJewelAddData(int id, JewelAddKind kind, int value)
	{
		Add("JewelAdd", kind.ToString(), id, (int)kind, 1, value);
	}

	public static void AddUsedValueData(EnumEffectMeasureCategory1 category1, EnumEffectMeasureCategory2 category2, EnumMasterDataParam param, int id, int value)
	{
		Add(category1.ToString(), category2.ToString(), id, (int)param, 1, value);
	}

	public static void AddTicketData(int ticketId, int ticketKind)
	{
		Add("Ticket", "Use", ticketId, ticketKind, 1, 1);
	}

	public static void AddDailyBonuse(int bonusId, int count, int attribute, int value)
	{
		Add("DailyBonus", "Receive", bonusId, attribute, count, value);
	}

	/// <summary>
	/// Hands over the records collected so far and starts a new list.
	/// </summary>
	public static List<EffectMeasureData> TakePendingData()
	{
		List<EffectMeasureData> data = _pendingData;
		_pendingData = new List<EffectMeasureData>();
		return data;
	}
}
