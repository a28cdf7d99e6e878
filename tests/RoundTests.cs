/*
 * Covers a round's controls and clock: the countdown and its pause, the time-up dialog, pause and
 * resume, and the arrow buttons that slide the truck sideways.
 */
using UnityEngine;
using Xunit;

public class RoundTests : Stage
{
    [Fact]
    public void ClockCountsDownAndStandsStillWhilePaused()
    {
        Round(3);
        Assert.Equal("99 Sec", Clock.timeTM.text);
        Scenes.Run(1.5f);
        // The first frame shows "99 Sec" and 1.5 s later "98 Sec"; while paused it holds.
        Assert.Equal("98 Sec", Clock.timeTM.text);
        TimeController.isGamePaused = true;
        Scenes.Run(5);
        Assert.Equal("98 Sec", Clock.timeTM.text);
    }

    [Fact]
    public void TimeUpOpensOnceAndOnlyInTimeTrial()
    {
        Round(3);
        Scenes.Run(101);
        Assert.False(Dialogs.timesup.activeSelf);

        // Time-up opens only on scene 5, the one the time-trial button loads, and does not reopen
        // once hidden.
        Round(5);
        Scenes.Run(101);
        Assert.True(Dialogs.timesup.activeSelf);
        Dialogs.timesup.SetActive(false);
        Scenes.Run(1);
        Assert.False(Dialogs.timesup.activeSelf);
    }

    [Fact]
    public void NoTimeUpAfterGameOver()
    {
        Round(5);
        Detection2.gamesover = true;
        Scenes.Run(101);
        Assert.False(Dialogs.timesup.activeSelf);
    }

    [Fact]
    public void PauseButtonStopsTheRoundAndResumeUndoesEachStep()
    {
        var player = Round(3).GetComponent<VehicleControl>();
        Scenes.Click(Dialogs.pausebtn);
        Assert.False(Dialogs.Speedbg.activeSelf || Dialogs.distancebg.activeSelf || Dialogs.gearpad.activeSelf || player.active);
        Assert.False(Dialogs.pausebtn.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Dialogs.paused.activeSelf && TimeController.isGamePaused);
        // Pausing shows a banner and sets time scale 0; resume must undo every step, with
        // hideBanner the last line logged.
        Assert.Contains("showBanner", log.ToString());
        Assert.Equal(0, Time.timeScale);

        Dialogs.Btn_Resume();
        Assert.True(Dialogs.Speedbg.activeSelf && Dialogs.distancebg.activeSelf && Dialogs.gearpad.activeSelf && player.active);
        Assert.True(Dialogs.pausebtn.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Dialogs.paused.activeSelf || TimeController.isGamePaused);
        Assert.EndsWith("hideBanner\n", log.ToString());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ArrowsSlideTheTruckWithinItsLimits()
    {
        var truck = Round(3).transform;
        Input.mousePosition = Clock.arrowleft.transform.position;
        Input.mouseHeld = true;
        Scenes.Run(1);
        // Holding the left arrow moves the truck to x 5.02 after 1 s and leaves it between 2.78
        // and 2.8 after 6 s.
        Assert.Equal(5.02f, truck.position.x, 0.001f);
        Scenes.Run(5);
        Assert.InRange(truck.position.x, 2.78f, 2.8f);

        Input.mouseHeld = false;
        // A frame with the pointer up ends the left press before the right arrow is clicked.
        Host.Frame();
        Scenes.Click(Clock.arrowright);
        Input.mouseHeld = true;
        Scenes.Run(10);
        Assert.InRange(truck.position.x, 9.2f, 9.22f);
        Input.mouseHeld = false;
        // After release the truck keeps its place.
        Scenes.Run(1);
        Assert.InRange(truck.position.x, 9.2f, 9.22f);
    }
}
