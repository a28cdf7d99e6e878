/*
 * Checks GameDialogs at a round's end: success saves level and cash, each end dialog pauses the
 * clock, hides the pads and shows the round-end interstitial, and Next, Restart and Main give
 * control back and load a scene.
 */
using UnityEngine;
using Xunit;

public class EndOfRoundTests : Stage
{
    [Fact]
    public void SuccessSavesProgressAndNextLoadsTheNextScene()
    {
        var player = Round(3).GetComponent<VehicleControl>();
        Dialogs.Dia_Success();
        Assert.True(Dialogs.success.activeSelf && Dialogs.allBG.activeSelf && TimeController.isGamePaused);
        Assert.False(Dialogs.gearpad.activeSelf || Dialogs.breakpad.activeSelf || Dialogs.racepad.activeSelf || Dialogs.pausebtn.activeSelf);
        Assert.Contains("showAd interstitial-on-round-end", log.ToString());
        // From empty prefs, success on scene 3 records level 2 open and cash 1000.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));

        player.active = false;
        Dialogs.Btn_Next();
        Assert.True(player.active);
        Assert.False(TimeController.isGamePaused);
        // The scene changes only after a frame, so each load is checked after one.
        Host.Frame();
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void SuccessKeepsHigherProgressAndRaisesCashOnlyToItsFloor()
    {
        PlayerPrefs.SetInt("LevelOpen", 5);
        PlayerPrefs.SetInt("Cash", 2500);
        Round(5);
        Dialogs.Dia_Success();
        // LevelOpen is never lowered, and cash rises from 2500 to 3000 while 9000 stays: success
        // only lifts cash to a floor.
        Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Equal(3000, PlayerPrefs.GetInt("Cash"));
        PlayerPrefs.SetInt("Cash", 9000);
        Dialogs.Dia_Success();
        Assert.Equal(9000, PlayerPrefs.GetInt("Cash"));
    }

    [Theory]
    [InlineData("Dia_Failed", "failed")]
    [InlineData("Dia_GameOver", "gameover")]
    [InlineData("Dia_TimesUp", "timesup")]
    public void EachEndDialogStopsTheClockAndHidesThePads(string dialog, string name)
    {
        Round(3);
        // The dialogs are sent by name to the main camera, which holds GameDialogs.
        Camera.main.gameObject.SendMessage(dialog);
        Assert.True(GameObject.Find(name) && TimeController.isGamePaused);
        Assert.False(Dialogs.gearpad.activeSelf || Dialogs.pausebtn.activeSelf);
        Assert.Contains("showAd interstitial-on-round-end", log.ToString());
    }

    [Fact]
    public void RestartAndMainLoadTheirScenesAndGiveControlBack()
    {
        var player = Round(3).GetComponent<VehicleControl>();
        var ads = GameDialogs.ads;
        player.active = false;
        TimeController.isTimeOver = true;
        Dialogs.Btn_Restart();
        // Restart replaces the ads object and clears isTimeOver besides reloading scene 3.
        Assert.NotEqual(ads, GameDialogs.ads);
        Assert.True(Dialogs.loading.activeSelf && player.active);
        Assert.False(TimeController.isTimeOver);
        Host.Frame();
        Assert.Equal(3, Application.loadedLevel);

        var camera = Camera.main.GetComponent<VehicleCamera>();
        Dialogs.Btn_Main();
        // Main turns the vehicle camera off before scene 0 loads.
        Assert.False(camera.enabled);
        Host.Frame();
        Assert.Equal(0, Application.loadedLevel);
    }
}
