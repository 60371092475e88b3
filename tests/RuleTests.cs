/*
 * Drives the game through scene loads and typed command lines, then checks saved prefs and GUI
 * state against the rules behind each job's main path. Each test seeds prefs, loads a scene with
 * Load, types lines such as OnComplete or GunDetailSwitch, and reads results through Pref and Gui.
 * Prefs persist within a test, so later steps see what earlier steps wrote.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on, beyond each job's main path.
public class RuleTests : TestBase
{
    [Theory]
    [InlineData(71, 3)]
    [InlineData(70, 2)]
    [InlineData(50, 1)]
    [InlineData(0, 0)]
    public void MedalBandsAtTheirEdges(float health, int medal)
    {
        PlayerPrefs.SetInt("CurrentLevel", 4);
        // Seeded with -1 so that a result of 0 proves OnComplete wrote the medal; the key is Medal
        // plus the CurrentLevel of 4.
        PlayerPrefs.SetInt("Medal4", -1);
        Load(2);
        Gui.playerhealth = health;
        Type("OnComplete");
        Assert.Equal(medal, Pref("Medal4"));
    }

    [Fact]
    public void UnlocksAndCoinsOnlyOnTheFirstClear()
    {
        PlayerPrefs.SetInt("CurrentLevel", 6);
        PlayerPrefs.SetInt("unlocksublevel", 5);
        PlayerPrefs.SetInt("totalCash", 1000);
        Load(3);
        Type("OnComplete");
        // The first clear of level 6 with sublevel 5 raises unlocksublevel to 6, opens
        // unlocksublevel2 and adds 500 to the 1000 coins.
        Assert.Equal((6, 1, 1500), (Pref("unlocksublevel"), Pref("unlocksublevel2"), Pref("totalCash")));
        // Repeating the clear must leave all three values unchanged.
        Type("OnComplete");
        Assert.Equal((6, 1, 1500), (Pref("unlocksublevel"), Pref("unlocksublevel2"), Pref("totalCash")));
        PlayerPrefs.SetInt("CurrentLevel", 11);
        Type("OnComplete");
        // Level 11 opens unlocksublevel3 and, per these asserts, adds no coins.
        Assert.Equal((1, 1, 1500), (Pref("unlocksublevel2"), Pref("unlocksublevel3"), Pref("totalCash")));
    }

    [Fact]
    public void UnlockLevelRisesAtFiveAndTen()
    {
        Load(2);
        // Prefs carry over between rounds, so level 3 checks that unlocklevel stays at 1 rather
        // than falling back.
        foreach (var (level, unlocked) in new[] { (5, 1), (3, 1), (10, 2) })
        {
            PlayerPrefs.SetInt("CurrentLevel", level);
            PlayerPrefs.SetInt("unlocksublevel", level - 1);
            Type("OnComplete");
            Assert.Equal(unlocked, Pref("unlocklevel"));
        }
    }

    [Fact]
    public void GunsAreOwnedOnceBought()
    {
        Load(1);
        Type("GunPanel");
        for (int gun = 1; gun <= 3; gun++)
        {
            Type("GunDetailSwitch 1");
            Assert.Equal((false, true), (Gui.selectBtn.activeSelf, Gui.buyBtn.activeSelf));
            PlayerPrefs.SetInt("unlockGun" + gun, 1);
            // Switching by 0 redraws the current gun and picks up the bought flag.
            Type("GunDetailSwitch 0");
            Assert.Equal((true, false), (Gui.selectBtn.activeSelf, Gui.buyBtn.activeSelf));
        }
    }

    [Fact]
    public void BrowsersClampAtBothEnds()
    {
        Load(1);
        Type("GunDetailSwitch -1", "EnemyDetailSwitch -1", "LocationDetailSwitch -1");
        Assert.Equal((0, true, true, true), (Gui.CurrentGun, Gui.GunDiscription[0].activeSelf, Gui.EnemyDiscription[0].activeSelf, Gui.LoactionDiscription[0].activeSelf));
        for (int i = 0; i < 5; i++)
        {
            Type("GunDetailSwitch 1", "EnemyDetailSwitch 1", "LocationDetailSwitch 1");
        }
        // Five steps forward stop at gun 3, and at description 2 for enemies and locations.
        Assert.Equal((3, true, true, true), (Gui.CurrentGun, Gui.GunDiscription[3].activeSelf, Gui.EnemyDiscription[2].activeSelf, Gui.LoactionDiscription[2].activeSelf));
        Assert.Single(Gui.EnemyDiscription, e => e.activeSelf);
    }

    [Fact]
    public void FirstRunGrantNeverLowersAndIsGivenOnce()
    {
        PlayerPrefs.SetInt("totalCash", 800);
        Load(1);
        Assert.Equal(800, Pref("totalCash"));
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("totalCash", 200);
        Load(1);
        // After DeleteAll the grant lifts 200 to 500; the next load keeps 100, so the grant is
        // given once.
        Assert.Equal(500, Pref("totalCash"));
        PlayerPrefs.SetInt("totalCash", 100);
        Load(1);
        Assert.Equal(100, Pref("totalCash"));
    }

    [Fact]
    public void RateUsReturnsOnTheThirdChapterStartAfterRateLater()
    {
        PlayerPrefs.SetInt("playerPlayedGameOnce", 1);
        Load(1);
        Type("ratelater");
        Load(2);
        Load(2);
        Load(1);
        // Two chapter starts after rate later are not enough to bring the panel back.
        Assert.False(Gui.rateuspanel.activeSelf);
        Load(2);
        Load(1);
        Assert.True(Gui.rateuspanel.activeSelf);
    }

    [Fact]
    public void ReviveCountdownEndsOnTheFailPanelAfterFourSeconds()
    {
        Load(2);
        Type("OnFailed", "wait 3.9");
        // At 3.9 seconds revive panel 18 is still up, with its timer partly drained.
        Assert.Equal(18, Gui.currentpanel);
        Assert.True(Gui.timeRemainsImage.fillAmount < 1);
        Type("wait 0.2");
        Assert.Equal(4, Gui.currentpanel);
        Assert.Equal(1, Gui.timeRemainsImage.fillAmount);
    }

    [Fact]
    public void WithNoAdvertReady()
    {
        SJ.Instance.advertReady = false;
        Load(2);
        var weapon = PlayerWeapons.instance.CurrentWeaponBehaviorComponent;
        // With no ammo and no advert ready, failing skips revive panel 18 and goes straight to
        // panel 4.
        weapon.ammo = weapon.bulletsLeft = 0;
        Type("OnFailed");
        Assert.Equal(4, Gui.currentpanel);
        Assert.False(Host.shop.reloadButton.activeSelf);
    }
}
