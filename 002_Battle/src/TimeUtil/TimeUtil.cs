/*
 * Splits each day into PeriodCount equal periods, starting at the time of day in
 * CycleStartDateTime, and finds which period a moment falls in. Period 0 is anchored on today's
 * date, and GetPeriodFromDateTime steps that window forward one period at a time.
 * GetCurrentDateTimeTuple moves the result back a day when the match landed past the next
 * midnight. PeriodCount must be set first, because each period lasts OneDaySec divided by it.
 */
using System;

namespace TimeUtil
{
	public class DateTimeTuple
	{
		public DateTime Start { get; set; }
		public DateTime End { get; set; }

		/// <summary>
		/// Both operators return a new tuple with Start and End moved by the same span.
		/// </summary>
		public static DateTimeTuple operator +(DateTimeTuple tuple, TimeSpan span)
		{
			return new DateTimeTuple()
			{
				Start = tuple.Start.Add (span), 
				End = tuple.End.Add (span)
			};
		}

		public static DateTimeTuple operator -(DateTimeTuple tuple, TimeSpan span)
		{
			return new DateTimeTuple()
			{
				Start = tuple.Start.Subtract (span), 
				End = tuple.End.Subtract (span)
			};
		}
	}

	public class DayTimeCycleSeparator
	{
		private int periods = 0;
		private DateTime cycleStartDateTime;

		public DayTimeCycleSeparator ()
		{
		}

		public int PeriodCount
		{
			get
			{
				return periods;
			}

			set
			{
				// Clamped to 1..12.
				if (value > 12) value = 12;
				else if (value < 1) value = 1;
				periods = value;
			}
		}

		public DateTime CycleStartDateTime
		{
			get
			{
				return cycleStartDateTime;
			}

			set
			{
				cycleStartDateTime = value;
			}
		}

		public DateTimeTuple GetNextFirstDateTimeTuple()
		{
			var periodTuple = new DateTimeTuple();
			DateTime now = DinoDateTime.GetDinosaurPstTime( false );
			// Takes the date from the current time and the time of day from CycleStartDateTime;
			// the window covers period 0 only.
			periodTuple.Start = new DateTime(now.Year, now.Month, now.Day, CycleStartDateTime.Hour, CycleStartDateTime.Minute, CycleStartDateTime.Second);
			periodTuple.End = periodTuple.Start.Add (new TimeSpan (0, 0, DinoDateTime.OneDaySec / periods) );
			return periodTuple;
		}

		public DateTimeTuple GetCurrentDateTimeTuple()
		{
			DateTimeTuple periodTuple;
			bool pastMidnight;
			GetPeriodFromDateTime (DinoDateTime.GetDinosaurPstTime( false ), out periodTuple, out pastMidnight);
			// In the 03:00 case the matched window starts tomorrow, after now, and pastMidnight is
			// set, so one day is taken off to give today's 00:00–06:00.
			if(periodTuple.Start > DinoDateTime.GetDinosaurPstTime( false ) && pastMidnight)
			{
				periodTuple -= new TimeSpan (1, 0, 0, 0);
			}
			return periodTuple;
		}

		public DateTimeTuple GetNextDateTimeTuple()
		{
			return GetCurrentDateTimeTuple () + new TimeSpan (0, 0, DinoDateTime.OneDaySec / periods);
		}

		public Period GetPeriodFromDateTime(DateTime dateTime)
		{
			DateTimeTuple periodTuple;
			bool pastMidnight;

			return GetPeriodFromDateTime (dateTime, out periodTuple, out pastMidnight);
		}

		private Period GetPeriodFromDateTime(DateTime dateTime, out DateTimeTuple periodTuple, out bool pastMidnight)
		{
			int periodDurationSec = DinoDateTime.OneDaySec / periods;
			Period period = Period.First;
			periodTuple = GetNextFirstDateTimeTuple ();
			pastMidnight = false;
			for(int i = 0; i < periods; ++i)
			{
				period = (Period)i;
				// A window whose end crosses midnight ends at a time of day below one period
				// length, so its range is tested as two halves. Example: with OneDaySec 86400, 4
				// periods and a 06:00 start, 18:00 + 6 h ends at 00:00 and counts as crossing. A
				// time of 03:00 then matches next day's 00:00–06:00 as period 3.
				if( periodTuple.Start.Add( new TimeSpan( 0, 0, periodDurationSec ) ).TimeOfDay < new TimeSpan( 0, 0, periodDurationSec ) )
				{
					pastMidnight = true;
					if(dateTime.TimeOfDay.TotalSeconds < periodTuple.End.TimeOfDay.TotalSeconds
						|| dateTime.TimeOfDay.TotalSeconds >= periodTuple.Start.TimeOfDay.TotalSeconds)
					{
						break;
					}
				}
				else
				{
					if(dateTime.TimeOfDay.TotalSeconds >= periodTuple.Start.TimeOfDay.TotalSeconds)
					{
						if(dateTime.TimeOfDay.TotalSeconds < periodTuple.End.TimeOfDay.TotalSeconds)
						{
							break;
						}
					}
				}
				periodTuple = periodTuple + new TimeSpan (0, 0, periodDurationSec);
			}
			return period;
		}
		
	}
}
