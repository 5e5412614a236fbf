/*
 * Checks DayTimeCycleSeparator, which splits each day into equal periods counted from a start
 * hour. Separator builds one from a period count and a start hour.
 */
using System;
using TimeUtil;
using Xunit;

public class TimeUtilTests
{
	static DayTimeCycleSeparator Separator(int periods, int startHour)
	{
		DayTimeCycleSeparator separator = new DayTimeCycleSeparator();
		separator.PeriodCount = periods;
		separator.CycleStartDateTime = new DateTime(2000, 1, 1, startHour, 0, 0);
		return separator;
	}

	[Theory]
	[InlineData(7, Period.First)]
	[InlineData(13, Period.Second)]
	[InlineData(23, Period.Third)]
	[InlineData(1, Period.Fourth)]
	public void PeriodsSplitTheDayFromTheCycleStart(int hour, Period period)
	{
		Assert.Equal(period, Separator(4, 6).GetPeriodFromDateTime(new DateTime(2026, 3, 4, hour, 30, 0)));
	}

	[Fact]
	public void PeriodCountIsClampedAndTheNextPeriodFollowsTheCurrentOne()
	{
		DayTimeCycleSeparator separator = Separator(20, 0);
		// The count is held between 1 and 12, so 20 becomes 12 and 0 becomes 1.
		Assert.Equal(12, separator.PeriodCount);
		separator.PeriodCount = 0;
		Assert.Equal(1, separator.PeriodCount);

		separator = Separator(4, 6);
		DateTimeTuple current = separator.GetCurrentDateTimeTuple();
		// The current period spans six hours and contains now, and the next period starts where it
		// ends.
		Assert.Equal(TimeSpan.FromHours(6), current.End - current.Start);
		Assert.True(current.Start <= DinoDateTime.GetDinosaurPstTime() && DinoDateTime.GetDinosaurPstTime() < current.End);
		Assert.Equal(current.End, separator.GetNextDateTimeTuple().Start);
	}
}
