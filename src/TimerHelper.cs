/// <summary>
/// The day and night rule shared by the lights and both clocks: day is the hours 6 to 17, night
/// the hours 18 to 5.
/// </summary>
public static class TimerHelper
{
    public static bool IsNightTime(int hour)
    {
        return (hour >= 18 && hour <= 24) || (hour >= 0 && hour < 6);
    }

    public static bool IsDayTime(int hour)
    {
        return hour >= 6 && hour < 18;
    }
}
