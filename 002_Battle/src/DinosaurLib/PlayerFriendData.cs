/*
 * A friend entry: name, total experience, dragon and its experience, status, favorite flag, battle
 * date and battle data; Status.FRIEND names the status value 2.
 */
using System;

namespace DinosaurLib
{
	public class PlayerFriendData
	{
		public static class Status
		{
			public const int FRIEND = 2;
		}

		public int id { get; set; }
		public string friendName { get; set; }
		public int friendTotalExp { get; set; }
		public int dragonMasId { get; set; }
		public int dragonExp { get; set; }
		public int status { get; set; }
		public int friendFavorite { get; set; }
		public DateTime battleBringDateTime { get; set; }
		public DinosaurBattleData dinosaurBattleData { get; set; }
	}
}
