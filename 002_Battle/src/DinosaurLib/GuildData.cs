/*
 * Serializable guild state: the previous guild and treasure numbers and points, the received
 * treasure ID, the time of joining and of last reading messages, and which treasure balloon and
 * event were already seen.
 */
using System;

namespace DinosaurLib {
	/// <summary>ギルド情報</summary>
	[Serializable]
	public class GuildData {
		/// <summary>以前のギルドNo</summary>
		public int oldId { get; set; }

		/// <summary>前回取得済み大切なお宝No</summary>
		public int oldTreasureId { get; set; }

		/// <summary>前回保存したギルドのみんなからもらった大切なお宝のPt</summary>
		public int oldTreasurePoint { get; set; }

		/// <summary>受け取った大切なお宝ID</summary>
		int _recieveTreasureId;
		/// <summary>
		/// The backing field stores the value XORed with a fixed constant, and the getter XORs with
		/// the same constant, so a read returns exactly what was last set; an unset field reads
		/// back as that constant, not zero.
		/// </summary>
		public int recieveTreasureId { 
			get {
				return _recieveTreasureId ^ 792469950;
			}
			set {
				_recieveTreasureId = value ^ 792469950;
			}
		}

		/// <summary>前回のギルドに入った時刻</summary>
		public DateTime oldIdUpdateTime { get; set; }

		/// <summary>メッセージを最後に見た時刻</summary>
		public DateTime messageViewTime { get; set; }

		/// <summary>吹き出しを見た大切なお宝ID</summary>
		public int viewTreasureBalloonId { get; set; }

		/// <summary>吹き出しを見た大切なお宝イベントID</summary>
		public int viewTreasureEventId { get; set; }
	}
}
