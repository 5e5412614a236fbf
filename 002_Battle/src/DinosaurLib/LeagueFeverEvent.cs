/*
 * A league fever event: its win rate and end time.
 */
using System;

namespace DinosaurLib
{
	public class LeagueFeverEvent
	{
		public float winRate { get; set; }
		public DateTime end { get; set; }
	}
}
