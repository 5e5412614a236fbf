/*
 * Serializable record of the day boost that a deal purchase triggers.
 */
using System;
using UnityEngine;

namespace DinosaurLib {
	/// <summary>
	/// お得商品購入時に、その日をブーストする
	/// </summary>
	[Serializable]
	public class StepUpTrigger {
		/// <summary>
		/// A new trigger starts untriggered, stamped with the current time from DinoDateTime.
		/// </summary>
		public StepUpTrigger() {
			this.triggerTime = DinoDateTime.GetDinosaurPstTime(false);
			this.isTriggered = false;
			this.lastBoughtType = -1;
		}
		public DateTime triggerTime { get; set; }
		public bool isTriggered { get; set; }
		public int lastBoughtType { get; set; }
	}
}
