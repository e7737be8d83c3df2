using Xunit;

public class AppTests
{
    [Theory]
    [InlineData(5, false)]
    [InlineData(6, true)]
    [InlineData(17, true)]
    [InlineData(18, false)]
    public void EveryHourIsEitherDayOrNight(int hour, bool isDay)
    {
        Assert.Equal(isDay, TimerHelper.IsDayTime(hour));
        Assert.Equal(!isDay, TimerHelper.IsNightTime(hour));
    }
}
