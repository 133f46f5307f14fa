/*
 * Drives the menu panels and the ad rotation through click, ads and wait commands, checking
 * GUIManager's active panels and the console log; LogSince cuts the shared log at a mark so that
 * only later output is read.
 */
using UnityEngine;
using Xunit;

public class MenuAndAdsTests : Scene {
    /// <summary>
    /// A snapshot array, so Assert.Equal can compare it with an int array.
    /// </summary>
    static int[] Panels => GUIManager.instance.activePanels.ToArray();

    string LogSince(int mark) => log.ToString().Substring(mark);

    [Fact]
    public void PanelButtonsAndTheConditionalClose() {
        Game.Execute("click Options");
        Assert.Equal(new[] { 1, 2 }, Panels);
        Assert.True(GUIManager.instance.Panels[1].activeSelf && !GUIManager.instance.Panels[0].activeSelf);
        Game.Execute("click Menu");
        Assert.Equal(new[] { 0 }, Panels);
        // With the options panel already gone, CloseOptions leaves the menu alone; it only clears
        // the panels after Options is opened again.
        Game.Execute("click CloseOptions");
        Assert.Equal(new[] { 0 }, Panels);
        Game.Execute("click Options");
        Game.Execute("click CloseOptions");
        Assert.Empty(Panels);
        Assert.False(GUIManager.instance.Panels[2].activeSelf);
    }

    [Fact]
    public void LinkButtonOpensItsAddress() {
        Game.Execute("click MoreGames");
        Assert.Contains("Opening https://example.com/more-games", log.ToString());
    }

    [Fact]
    public void AdsRotateAndReloadTenSecondsAfterAShow() {
        Game.Execute("wait 11");
        int mark = log.ToString().Length;
        for (int i = 0; i < 4; i++) {
            Game.Execute("ads");
        }
        Game.Execute("ads admob");
        // The pattern fixes the rotation order for four plain requests, then expects AdMob
        // unloaded until another 11 s pass.
        Assert.Matches("(?s)Unity Ads: showing.*AdColony: showing.*AdMob: showing.*Unity Ads: showing.*AdMob not loaded", LogSince(mark));
        Game.Execute("wait 11");
        mark = log.ToString().Length;
        Game.Execute("ads admob");
        Assert.Contains("AdMob: showing", LogSince(mark));
    }

    [Fact]
    public void AdColonyIsNotOfferedBeforeItsFirstRequest() {
        Game.Execute("ads adcolony");
        Game.Execute("ads");
        Game.Execute("ads");
        Assert.Matches("(?s)AdColony not loaded.*Unity Ads: showing.*AdMob: showing", log.ToString());
        Assert.DoesNotContain("AdColony: showing", log.ToString());
    }

    [Fact]
    public void NoAdsInTestModeOrOnceRemovedAndChildDirectedRequestsWithCoppa() {
        AdManager.instance.isTest = true;
        AdManager.instance.coppa = true;
        int mark = log.ToString().Length;
        Game.Execute("ads");
        Assert.DoesNotContain("showing", LogSince(mark));
        Game.Execute("wait 10");
        Assert.Contains("AdMob: loaded admob-test-unit (child-directed)", LogSince(mark));

        // PlayerPrefs keeps values in a static dictionary that outlives each test, so the finally
        // block sets the flag back to 0 for the tests that follow.
        PlayerPrefs.SetInt("remove-ads", 1);
        try {
            mark = log.ToString().Length;
            Game.Build();
            Game.Execute("wait 11");
            Game.Execute("ads");
            Assert.Empty(LogSince(mark));
        }
        finally {
            PlayerPrefs.SetInt("remove-ads", 0);
        }
    }
}
