/*
 * Loads scene 2 and checks LevelSelection: levels unlocked from LevelOpen, its ads, the mode and
 * back buttons, and on Android the exit dialog and back key.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : Stage
{
    static LevelSelection Selection()
    {
        // One frame runs the script's start before the selection object is looked up.
        Host.Load(2);
        Host.Frame();
        return GameObject.Find("selection").GetComponent<LevelSelection>();
    }

    [Fact]
    public void FirstRunOpensLevelOneAndAModeLoadsItsScene()
    {
        var selection = Selection();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
        Assert.True(selection.levels[0].GetComponent<BoxCollider>().enabled);
        // With LevelOpen 1 the first level's box is enabled and its sprite hidden, while the
        // second level's box stays off.
        Assert.False(selection.levels[0].GetComponent<SpriteRenderer>().enabled);
        Assert.False(selection.levels[1].GetComponent<BoxCollider>().enabled);
        Assert.Contains("loadAd interstitial-on-selection", log.ToString());
        Assert.Contains("showAd interstitial-on-selection", log.ToString());

        Scenes.Click(selection.timetrial);
        Assert.True(selection.loading.activeSelf);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void StoredElevenBecomesTenAndOpensTenLevels()
    {
        PlayerPrefs.SetInt("LevelOpen", 11);
        var selection = Selection();
        // A stored 11 is cut to 10 and ten levels open, index 9 the last.
        Assert.Equal(10, PlayerPrefs.GetInt("LevelOpen"));
        Assert.True(selection.levels[9].GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void BackButtonLoadsThePreviousScene()
    {
        Scenes.Click(Selection().backBtn);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void OnAndroidTheExitDialogIsMadeAndTheBackKeyGoesBack()
    {
        Application.platform = RuntimePlatform.Android;
        Selection();
        Assert.Contains("com.unity.exitdialog.MainActivity.CreateExitDialog()", log.ToString());

        Input.keysHeld.Add(KeyCode.Escape);
        // Escape held for one frame and then released leads to scene 1.
        Host.Frame();
        Input.keysHeld.Clear();
        Host.Frame();
        Assert.Equal(1, Application.loadedLevel);
    }
}
