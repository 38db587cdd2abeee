using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test starts from a fresh scene.
    /// </summary>
    private Script script = Player.Scene();

    private AudioSource Bell => script.gameObject.GetComponent<AudioSource>();

    public ScriptTests()
    {
        script.gameObject.SendMessage("Awake");
        script.gameObject.SendMessage("Start");
    }

    /// <summary>
    /// Sets the schedule label, calls updateTimes, puts fullTime at hour:minute through
    /// secondsAtTime, and only then calls resetPeriod.
    /// </summary>
    private void Load(string schedule, int hour, int minute)
    {
        script.scheduleType.text = schedule;
        script.updateTimes();
        script.fullTime = script.secondsAtTime(hour, minute);
        script.resetPeriod();
    }

    [Fact]
    public void StartPicksTodaysScheduleAndFillsTheRows()
    {
        (string schedule, string firstRow) = DateTime.Now.DayOfWeek switch
        {
            DayOfWeek.Wednesday => ("Full remote Schedule", "9:30 - 10:00"),
            DayOfWeek.Saturday or DayOfWeek.Sunday => ("Learn to Spell", "0:00 - 0:00"),
            _ => ("Hybrid Schedule", "7:28 - 8:02"),
        };
        // On a weekend the expected first row is "0:00 - 0:00".
        Assert.Equal(schedule, script.scheduleType.text);
        Assert.Equal(firstRow, script.text[0].text);
    }

    [Fact]
    public void RowsShowBothTablesInTwelveHourFormAndAnUnknownScheduleKeepsThem()
    {
        Load("Hybrid Schedule", 8, 0);
        Assert.Equal("12:47 - 1:17", script.text[9].text);
        Load("Full remote Schedule", 8, 0);
        Assert.Equal("1:00 - 1:30", script.text[6].text);
        Load("Unknown", 8, 0);
        Assert.Equal("1:00 - 1:30", script.text[6].text);
    }

    [Fact]
    public void CurrentPeriodFollowsTheClock()
    {
        Load("Full remote Schedule", 9, 29);
        Assert.Equal(0, script.period);
        // The third argument is the number of decimal places compared.
        Assert.Equal(3.743, script.highlight.position.y, 3);
        Load("Full remote Schedule", 10, 10);
        Assert.Equal((2, 2.0), (script.index, script.period));
        Assert.Equal(2.189, script.highlight.position.y, 3);
        Load("Full remote Schedule", 10, 36);
        script.fullTime = script.secondsAtTime(10, 40);
        script.checkTimes();
        Assert.Equal((4, 3.0), (script.index, script.period));
        Assert.Equal(1.413, script.highlight.position.y, 3);

        // Before a table's first boundary, also after a switch from a table further on, the first
        // boundary is the next one watched.
        Load("Hybrid Schedule", 9, 29);
        Load("Full remote Schedule", 9, 29);
        script.Sliderdelay.value = 5;
        // Six seconds before 9:30 is the slider's 5 plus one, the moment at which this test
        // expects the bell.
        script.fullTime = script.secondsAtTime(9, 30) - 6;
        script.checkTimes();
        Assert.True(Bell.isPlaying);
        script.fullTime = script.secondsAtTime(9, 30);
        script.checkTimes();
        Assert.Equal((0, 1.0), (script.index, script.period));
        Assert.Equal(2.966, script.highlight.position.y, 3);
    }

    [Fact]
    public void BellRingsBeforeABoundaryWhoseToggleIsOn()
    {
        Load("Hybrid Schedule", 8, 0);
        script.Sliderdelay.value = 30;
        script.fullTime = script.secondsAtTime(8, 2) - 31;
        // With toggle 1 off, the 8:02 boundary 31 seconds ahead, the slider's 30 plus one, rings
        // nothing.
        script.toggles[1].isOn = false;
        script.checkTimes();
        Assert.False(Bell.isPlaying);
        script.toggles[1].isOn = true;
        // Update runs many times in the matching second, and the bell is started once.
        TextWriter screen = Console.Out;
        StringWriter bells = new StringWriter();
        Console.SetOut(bells);
        script.checkTimes();
        script.checkTimes();
        Console.SetOut(screen);
        Assert.True(Bell.isPlaying);
        Assert.Single(bells.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));

        Bell.Stop();
        script.fullTime = script.secondsAtTime(8, 2) - 1;
        script.checkTimes();
        Assert.False(Bell.isPlaying);
        // With force on, one second before 8:02 rings even though the slider still says 30.
        script.toggleForce.isOn = true;
        script.checkTimes();
        Assert.True(Bell.isPlaying);

        Bell.Stop();
        // At 13:17 the watched index is 19, the last of the 20 toggles, and checkTimes rings no
        // bell.
        Load("Hybrid Schedule", 13, 17);
        script.checkTimes();
        Assert.Equal(19, script.index);
        Assert.False(Bell.isPlaying);
    }

    [Fact]
    public void UpdateShowsTheDelayAndReloadsRowsOnReleaseAfterAScheduleChange()
    {
        script.scheduleType.text = "Hybrid Schedule";
        script.Sliderdelay.value = 12;
        // A held mouse is enough for Update to write the slider value into its label.
        Input.mouseHeld = true;
        script.gameObject.SendMessage("Update");
        Assert.Equal("12 second delay", script.sliderText.text);

        Input.mouseHeld = false;
        Input.mouseReleased = true;
        // Without a schedule change, a release leaves the marked row alone.
        script.text[0].text = "kept";
        script.gameObject.SendMessage("Update");
        Assert.Equal("kept", script.text[0].text);
        script.scheduleType.text = "Full remote Schedule";
        script.gameObject.SendMessage("Update");
        // Cleared because Input is static and later tests would otherwise see a release.
        Input.mouseReleased = false;
        Assert.Equal("9:30 - 10:00", script.text[0].text);
    }

    [Fact]
    public void ClockShowsTheTimeOfDayInTwelveHourForm()
    {
        script.gameObject.SendMessage("Update");
        // fullTime is read as seconds after midnight and shown as h:mm:ss.
        Assert.Equal(DateTime.Today.AddSeconds(script.fullTime).ToString("h:mm:ss", CultureInfo.InvariantCulture), script.SystemTime.text);
    }
}
