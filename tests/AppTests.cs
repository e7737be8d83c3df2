/*
 * Checks the app only through Scene: runs commands, matches single lines of Show against expected
 * text, and makes further Scene objects to play restarts that read back what the earlier run
 * saved. Environment variables steer what the engine reads from the machine: the data folder, the
 * device model, the display size, and TZ for the local hour. The constructor and Dispose set and
 * undo these around each test, along with the UI culture, so no test sees another's settings or
 * files.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// The scene and the engine's player loop are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app as the console program does, in a data folder of its own.
/// </summary>
public class AppTests : IDisposable
{
    /// <summary>
    /// A new Guid per test instance, and xUnit makes an instance per test, so every test writes to
    /// a folder no other test uses.
    /// </summary>
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "fishtank-test-" + Guid.NewGuid());
    /// <summary>
    /// Kept so Dispose can undo the language test's change to the UI culture.
    /// </summary>
    private readonly CultureInfo culture = CultureInfo.CurrentUICulture;

    public AppTests()
    {
        // Must be set before any Scene is made; persistentDataPath reads the variable on every
        // access.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Directory.CreateDirectory(dataPath);
    }

    public void Dispose()
    {
        foreach (string setting in new[] { "TZ", "UNITY_DEVICE_MODEL", "UNITY_DISPLAY_SIZE" })
        {
            Environment.SetEnvironmentVariable(setting, null);
        }
        // Makes TimeZoneInfo.Local read TZ afresh, so the next test sees the machine's own zone
        // again.
        TimeZoneInfo.ClearCachedData();
        CultureInfo.CurrentUICulture = culture;
        Directory.Delete(dataPath, true);
    }

    /// <summary>
    /// Picks a time zone whose local hour is the given one.
    /// </summary>
    private static void SetHour(int hour)
    {
        // Maps the wanted hour into an offset from -12 to 11. Example: hour 7 at 22 UTC gives (-15
        // + 36) % 24 - 12 = 9, so Etc/GMT-9, nine hours ahead, and 22 + 9 wraps to 7. Etc zone
        // names invert the sign, hence GMT- for a positive offset.
        int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 36) % 24 - 12;
        Environment.SetEnvironmentVariable("TZ", offset >= 0 ? "Etc/GMT-" + offset : "Etc/GMT+" + -offset);
        TimeZoneInfo.ClearCachedData();
    }

    private static string Line(Scene scene, string start)
    {
        // Single fails the test unless exactly one line has the prefix.
        return scene.Show().Split(Environment.NewLine).Single(line => line.StartsWith(start));
    }

    /// <summary>
    /// The boundary hours 5/6 and 17/18 each fall on exactly one side.
    /// </summary>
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

    [Theory]
    [InlineData(7, "07", "off")]
    [InlineData(21, "21", "on")]
    public void The24HourClockShowsItsDigitsThenSecondsAndDate(int hour, string digits, string glow)
    {
        SetHour(hour);
        Scene scene = new Scene();
        DateTime now = DateTime.Now;
        // At first start the seconds and date groups add nothing, so only the digits follow the
        // label; glow is on only for the night hour.
        Assert.Equal($"clock: {digits}:{now:mm} (Timer24); glow {glow}; scale (0.80, 0.80, 0.80)", Line(scene, "clock:"));

        scene.Run("second");
        scene.Run("date");
        // DayOfWeek names are English, so Tuesday gives TUE whatever the culture. Seconds are
        // matched as \d\d because they move while the test runs.
        string weekday = now.DayOfWeek.ToString().Substring(0, 3).ToUpperInvariant();
        Assert.Matches($@"^clock: {digits}:{now:mm} \d\d {now:MM-dd} {weekday} \(Timer24\)", Line(scene, "clock:"));
    }

    [Theory]
    [InlineData(0, "12", "AM")]
    [InlineData(13, "01", "PM")]
    public void The12HourClockShowsItsDigitsAndAmOrPm(int hour, string digits, string half)
    {
        SetHour(hour);
        Scene scene = new Scene();
        // The first start defaults to the 24-hour clock, so one press switches to 12 hours; hour 0
        // must then read 12 AM and hour 13 01 PM.
        scene.Run("12");
        Assert.Matches($@"^clock: {digits}:\d\d {half} \(Timer12\)", Line(scene, "clock:"));
    }

    [Fact]
    public void SecondAndDateSwitchesAreKeptOverARestart()
    {
        Scene scene = new Scene();
        scene.Run("second");
        scene.Run("date");
        // The second Scene shares the data folder and loads what the first saved when each switch
        // was pressed, without a quit.
        Assert.Contains("SecondOnIcon DateOnIcon", Line(new Scene(), "icons on:"));
    }

    [Fact]
    public void DisplayButtonsChooseTheClockAndAreKeptOverARestart()
    {
        // This Scene exists only to save the switch; Manager_Display saves on every press.
        new Scene().Run("12");
        Scene scene = new Scene();
        Assert.Contains("(Timer12)", Line(scene, "clock:"));
        scene.Run("clock");
        Assert.Equal("clock: hidden", Line(scene, "clock:"));
        Assert.Equal("clock: hidden", Line(new Scene(), "clock:"));
    }

    [Fact]
    public void HiddenFishStayHiddenOverARestart()
    {
        Scene scene = new Scene();
        scene.Run("fish grey");
        scene.Run("fish orange");
        // Grey and orange are toggled off; each toggle saves, so the restart shows the other four.
        Assert.Equal("fish: cranberryFish goldFish whiteFish purpleFish", Line(new Scene(), "fish:"));
    }

    [Fact]
    public void FirstStartFollowsTheSystemLanguageThenTheSwitch()
    {
        // zh-CN makes systemLanguage Chinese, which a first start with no saved language follows.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Scene scene = new Scene();
        Assert.StartsWith("labels: 设置 | ", Line(scene, "labels:"));
        Assert.StartsWith("tips: 提示 | ", Line(scene, "tips:"));

        scene.Run("en");
        Assert.StartsWith("labels: SETTING | ", Line(scene, "labels:"));
        Assert.Contains("EnOnIcon", Line(new Scene(), "icons on:"));
    }

    [Theory]
    [InlineData(6, "global 0.70, stone 0.00, fish 0.00; grass RGBA(1.000, 1.000, 1.000, 1.000); background day")]
    [InlineData(18, "global 0.10, stone 0.80, fish 0.30; grass RGBA(0.667, 0.667, 0.667, 1.000); background night")]
    public void LightsFollowTheHourAtStart(int hour, string lights)
    {
        SetHour(hour);
        Assert.Equal("lights: " + lights, Line(new Scene(), "lights:"));
    }

    [Fact]
    public void LightsFadeOverSixtySecondsWhenNightComes()
    {
        // The scene starts at noon; TZ then moves the local hour to 22 so the running lights see
        // night arrive. After 30 of the 60 seconds every light is halfway: global from 0.70 to
        // 0.10 reads 0.40, stone from 0 to 0.80 reads 0.40, fish from 0 to 0.30 reads 0.15, and
        // the background has not yet switched.
        SetHour(12);
        Scene scene = new Scene();
        SetHour(22);
        scene.Run("wait 30");
        Assert.StartsWith("lights: global 0.40, stone 0.40, fish 0.15;", Line(scene, "lights:"));
        Assert.EndsWith("background day", Line(scene, "lights:"));

        // A little over the remaining 30 seconds, so the fade has certainly finished and the night
        // values hold.
        scene.Run("wait 30.1");
        Assert.Equal("lights: global 0.10, stone 0.80, fish 0.30; grass RGBA(0.667, 0.667, 0.667, 1.000); background night", Line(scene, "lights:"));
    }

    [Fact]
    public void SettingsPanelOpensAndCloses()
    {
        Scene scene = new Scene();
        scene.Run("setting");
        Assert.Equal("settings panel: open", Line(scene, "settings panel:"));
        scene.Run("close");
        Assert.Equal("settings panel: closed", Line(scene, "settings panel:"));
    }

    [Theory]
    [InlineData("ok")]
    [InlineData("wait 20")]
    public void TipsCloseAndAreNotShownAgain(string command)
    {
        Scene scene = new Scene();
        Assert.StartsWith("tips: TIPS | ", Line(scene, "tips:"));
        scene.Run(command);
        Assert.DoesNotContain("tips:", scene.Show());
        Assert.DoesNotContain("tips:", new Scene().Show());
    }

    [Fact]
    public void SoundStartsMutedAndItsSwitchIsKept()
    {
        Scene scene = new Scene();
        Assert.EndsWith("audio paused", Line(scene, "window:"));
        scene.Run("sound");
        Assert.EndsWith("audio playing", Line(new Scene(), "window:"));
    }

    [Theory]
    [InlineData("small", "640x360 Windowed")]
    [InlineData("medium", "1280x720 Windowed")]
    [InlineData("large", "2560x1440 FullScreenWindow")]
    public void WindowSizesFollowTheDisplay(string size, string window)
    {
        // From a 2560x1440 display, small is a quarter (640x360), medium a half (1280x720), and
        // large the full display in full-screen mode.
        Environment.SetEnvironmentVariable("UNITY_DISPLAY_SIZE", "2560x1440");
        Scene scene = new Scene();
        scene.Run(size);
        Assert.StartsWith("window: " + window + ";", Line(scene, "window:"));
        // The icon name is built from the command: small gives SmallOnIcon.
        Assert.Contains(char.ToUpper(size[0]) + size.Substring(1) + "OnIcon", Line(scene, "icons on:"));
    }

    [Fact]
    public void ParticlesAreLeftPlaying()
    {
        Assert.Equal("particles: playing", Line(new Scene(), "particles:"));
    }

    [Fact]
    public void AnIphoneGetsTheSmallerClock()
    {
        // Any device model starting with iPhone is expected to shrink the clock from 0.80 to 0.45.
        Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "iPhone14,2");
        Assert.EndsWith("scale (0.45, 0.45, 0.45)", Line(new Scene(), "clock:"));
    }

    [Fact]
    public void QuitSavesEveryManager()
    {
        // The quit button ends in Application.Quit, which sends OnApplicationQuit to every script,
        // so each of the seven managers writes its file.
        new Scene().Run("quit");
        string[] saved = Directory.GetFiles(dataPath).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        Assert.Equal(new[] { "clockManager.data", "displayManager.data", "fishManager.data", "languageManager.data",
            "settingManager.data", "soundManager.data", "windowSizeManager.data" }, saved);
    }
}
