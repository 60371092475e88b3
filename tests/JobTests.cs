/*
 * Drives the game through Host's typed lines and PlayerPrefs, one test per player task, and checks
 * the open panel, the prefs, UI text and printed output. Each test seeds prefs, loads a scene by
 * build index (1 the menu, 2 to 4 the chapters), types lines as a player would, then asserts; SJ
 * and Java calls are checked through the lines they print. Statics such as Time.timeScale,
 * Engine.quit and GuiManager's banner flag outlive scene loads, so several tests set them first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job in shared/JOBS.md, on its main path.
public class JobTests : TestBase
{
    /// <summary>
    /// Reads each button's interactable flag in array order, so unlock patterns compare position by
    /// position.
    /// </summary>
    static bool[] Interactable(GameObject[] buttons) => buttons.Select(b => b.GetComponent<Button>().interactable).ToArray();

    [Fact]
    public void MenuStart()
    {
        PlayerPrefs.SetInt("GotolevelScreen", 2);
        PlayerPrefs.SetInt("unlocksublevel", 2);
        PlayerPrefs.SetInt("unlocksublevel2", 1);
        PlayerPrefs.SetInt("playerPlayedGameOnce", 1);
        // bannerShown is a private static, so it survives scene loads; clearing it lets the two
        // loads below show exactly one banner.
        typeof(GuiManager).GetField("bannerShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Load(1);
        Assert.Equal(500, Pref("totalCash"));
        Assert.Equal("Version : " + Application.version, Gui.Appversion.text);
        Assert.All(Gui.totalCointText1, t => Assert.Equal("500", t.text));
        // GotolevelScreen 2 is expected to open chapter select (panel 1) and be set back to 1.
        Assert.Equal(1, Gui.currentpanel);
        Assert.Equal(1, Pref("GotolevelScreen"));
        // Each chapter unlocks one more button than its pref: unlocksublevel 2 gives three,
        // unlocksublevel2 1 gives two, and the third chapter, with no pref, gives one.
        Assert.Equal(new[] { true, true, true, false, false }, Interactable(Gui.SublevelButtons));
        Assert.Equal(new[] { true, true, false, false, false }, Interactable(Gui.SublevelButtons2));
        Assert.Equal(new[] { true, false, false, false, false }, Interactable(Gui.SublevelButtons3));
        Assert.All(Interactable(Gui.levelButtons), Assert.True);
        Assert.True(Gui.rateuspanel.activeSelf);
        Load(1);
        Assert.Single(Regex.Matches(Output, "SJ banner"));
    }

    [Fact]
    public void MenuPanels()
    {
        Load(1);
        foreach (var (method, panel) in new[] { ("PlayGame", 1), ("GunPanel", 9), ("ModeSelectLevel", 1), ("LocationPanel", 10), ("Chapterpanel", 1),
            ("EnemyDetail", 11), ("MedalDetails", 12), ("AboutUs", 7), ("settings", 16), ("OnQuitNo", 0) })
        {
            Type(method);
            Assert.Equal(panel, Gui.currentpanel);
            Assert.True(Gui.uiPanels[panel].activeSelf);
            // Exactly one panel may be active; the predicate skips the null slot 17.
            Assert.Single(Gui.uiPanels, p => p != null && p.activeSelf);
        }
        Assert.Contains("SJ advert: 地图场景界面", Output);
        Assert.Contains("SJ advert: 枪支界面", Output);
        Assert.Contains("SJ advert: 人物界面", Output);
        // Escape on the main menu, reached by OnQuitNo, is expected to open the quit panel, 8.
        Type("key Escape");
        Assert.Equal(8, Gui.currentpanel);
    }

    [Fact]
    public void ChoosingALevel()
    {
        Load(1);
        Type("selectchapter 2");
        Assert.Equal(2, Pref("ChapterNO"));
        Assert.Equal(14, Gui.currentpanel);
        Type("SelectLevel 7");
        Assert.Equal(7, Pref("CurrentLevel"));
        Assert.Equal(6, Gui.currentpanel);
        // Held before the load, because Gui then points to the new scene; the old bar is expected
        // to keep 0.9.
        var bar = Gui.loadingImage;
        // 2.9 s is 145 frames and still scene 1; 0.2 s more is 10 frames, by which the load of
        // build index 3 has happened.
        Type("wait 2.9");
        Assert.Equal(1, Scene);
        Type("wait 0.2");
        Assert.Equal(3, Scene);
        Assert.Equal(0.9f, bar.fillAmount);
    }

    [Fact]
    public void ChapterStart()
    {
        // timeScale is static; setting 0 checks that starting a chapter puts it back to 1.
        Time.timeScale = 0;
        Load(2);
        Assert.Equal(2, Gui.currentpanel);
        Assert.True(Gui.controlManager.activeSelf);
        Assert.True(Gui.CanvaceIndicator.activeSelf);
        Assert.Equal(1, Pref("playerPlayedGameOnce"));
        Assert.Equal(1, Time.timeScale);
        Load(2);
        Assert.Equal(1, Pref("playerPlayedGameOnce"));
        PlayerPrefs.SetInt("totalCash", 700);
        // One frame with no typed line is expected to copy the new cash into the HUD.
        Engine.Frame();
        Assert.Equal("700", Host.shop.totalCashText.text);
    }

    [Fact]
    public void PauseAndResume()
    {
        Load(2);
        Type("OnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, Gui.currentpanel);
        Assert.Contains("SJ advert: 游戏暂停界面", Output);
        Type("OnResume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Gui.currentpanel);
    }

    [Fact]
    public void LevelComplete()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Load(2);
        Type("OnComplete");
        Assert.Equal(1, Pref("unlocksublevel"));
        Assert.Equal(1000, Pref("totalCash"));
        Assert.Equal(3, Pref("Medal1"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(5, Gui.currentpanel);
        Assert.Contains("SJ advert: 挑战成功", Output);
    }

    [Fact]
    public void AfterALevel()
    {
        PlayerPrefs.SetInt("ChapterNO", 2);
        PlayerPrefs.SetInt("CurrentLevel", 7);
        Load(3);
        // Level 7 moves to 8 in the same scene; level 10 instead goes back to the menu's chapter
        // select.
        Type("OnNext");
        Assert.Equal(8, Pref("CurrentLevel"));
        Assert.Equal(3, Scene);
        var before = Gui;
        Type("OnRestart");
        Assert.Equal(3, Scene);
        Assert.NotSame(before, Gui);
        PlayerPrefs.SetInt("CurrentLevel", 10);
        Type("OnNext");
        Assert.Equal(1, Scene);
        Assert.Equal(1, Gui.currentpanel);
        foreach (var method in new[] { "mainMenu", "mainmenuFun" })
        {
            Load(3);
            Type(method);
            Assert.Equal(1, Scene);
            Assert.True(Gui.uiPanels[0].activeSelf);
        }
    }

    [Fact]
    public void FailAndRevive()
    {
        PlayerPrefs.SetInt("autoFire", 1);
        Load(2);
        Type("OnFailed");
        Assert.False(Gui.player.gameObject.activeSelf);
        Assert.Equal(18, Gui.currentpanel);
        // Type takes several lines here. After 46 frames the revive panel is still up; by 56
        // frames the player is back.
        Type("continuePlaying", "wait 0.9");
        Assert.Equal(18, Gui.currentpanel);
        Type("wait 0.2");
        Assert.True(Gui.player.gameObject.activeSelf);
        // The revive is expected to give 70 hit points, on the player and in the HUD text, while
        // playerhealth reads 50.
        Assert.Equal(70, Gui.player.hitPoints);
        Assert.Equal("70", Gui.healthText.text);
        Assert.Equal(50, Gui.playerhealth);
        Assert.Equal(2, Gui.currentpanel);
        Assert.True(Gui.CanvaceIndicator.activeSelf);
        // A saved autoFire of 1 is expected to be used up: cleared to 0 and AutoShot started.
        Assert.Equal(0, Pref("autoFire"));
        Assert.Contains("AutoShot started", Output);
        Type("wait 4");
        Assert.Equal(2, Gui.currentpanel);
    }

    [Fact]
    public void RewardEventFromTheAdNetwork()
    {
        Load(2);
        Gui.player.hitPoints = 10;
        // The event arrives as a string argument; only the approved events heal, to 70.
        Type("onAppLovinEventReceived REWARDPENDING");
        Assert.Equal(10, Gui.player.hitPoints);
        Type("onAppLovinEventReceived REWARDAPPROVED");
        Assert.Equal(70, Gui.player.hitPoints);
        Gui.player.hitPoints = 10;
        Type("onAppLovinEventReceived REWARDAPPROVEDINFO");
        Assert.Equal(70, Gui.player.hitPoints);
        Assert.Contains("Java: new java.lang.String(onAppLovinEventReceived fun)", Output);
    }

    [Fact]
    public void GunShop()
    {
        Load(1);
        // From gun 0, a step of 1 shows gun 1 only; its price is gunPrice[1], 1000, and it can be
        // bought.
        Type("GunPanel", "GunDetailSwitch 1");
        Assert.False(Gui.GunDiscription[0].activeSelf);
        Assert.True(Gui.GunDiscription[1].activeSelf);
        Assert.Equal(0.30f, Gui.Damage.fillAmount);
        Assert.Equal("1000", Gui.gunPriceText.text);
        Assert.True(Gui.buyBtn.activeSelf);
        PlayerPrefs.SetInt("totalCash", 1500);
        Type("GunBuy");
        Assert.Equal(500, Pref("totalCash"));
        Assert.Equal(1, Pref("totalUnlockGun"));
        Assert.Equal("500", Gui.totalCoinGunText.text);
        Assert.True(Gui.selectBtn.activeSelf);
        Assert.False(Gui.buyBtn.activeSelf);
        // The next gun costs 2000, more than the 500 left, so cash stays and a toast is shown.
        Type("GunDetailSwitch 1", "GunBuy");
        Assert.Equal(500, Pref("totalCash"));
        Assert.Contains("SJ toast: 金币不足", Output);
        // Back to gun 1, now bought, so selecting it stores index 1 and returns to chapter select.
        Type("GunDetailSwitch -1", "GunSelect");
        Assert.Equal(1, Pref("gunSelectedIndex"));
        Assert.Equal(1, Gui.currentpanel);
        PlayerPrefs.SetInt("totalCash", 3000);
        // The test expects Buy after stepping back one gun and Select after stepping forward again
        // to the gun just bought.
        Type("GunPanel", "GunDetailSwitch 2", "GunBuy", "GunDetailSwitch -1");
        Assert.True(Gui.buyBtn.activeSelf);
        Type("GunDetailSwitch 1");
        Assert.True(Gui.selectBtn.activeSelf);
    }

    [Fact]
    public void EnemyAndLocationBrowsers()
    {
        Load(1);
        Type("EnemyDetailSwitch 1", "LocationDetailSwitch 1");
        Assert.Equal(new[] { false, true, false }, Gui.EnemyDiscription.Select(e => e.activeSelf));
        Assert.Equal(new[] { false, true, false }, Gui.LoactionDiscription.Select(e => e.activeSelf));
    }

    [Fact]
    public void Medals()
    {
        PlayerPrefs.SetInt("Medal1", 3);
        PlayerPrefs.SetInt("Medal2", 2);
        PlayerPrefs.SetInt("Medal3", 1);
        Load(1);
        Type("setMedals");
        // Medal n's star count picks the sprite: 3 gives star3, 2 star2, 1 star1, and an unset
        // medal has no sprite.
        Assert.Equal(new[] { Gui.star3, Gui.star2, Gui.star1, null }, Gui.Medals.Take(4).Select(m => m.sprite));
    }

    [Fact]
    public void RateUs()
    {
        PlayerPrefs.SetInt("playerPlayedGameOnce", 1);
        Load(1);
        Type("rateus");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.examplestudio.army.commando.attack.survival.war", Output);
        Assert.False(Gui.rateuspanel.activeSelf);
        // Rating is expected to set playerPlayedGameOnce to -220, and rating later to -2.
        Assert.Equal(-220, Pref("playerPlayedGameOnce"));
        Gui.rateuspanel.SetActive(true);
        Type("ratelater");
        Assert.False(Gui.rateuspanel.activeSelf);
        Assert.Equal(-2, Pref("playerPlayedGameOnce"));
        Type("Moregames");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=ExampleStudio", Output);
    }

    [Fact]
    public void Quit()
    {
        // Each line should quit from a chapter without leaving the HUD; Engine.quit is static, so
        // it is reset before each.
        foreach (var line in new[] { "OnQuit", "OnQuitYes", "key Escape" })
        {
            Engine.quit = false;
            Load(2);
            Type(line);
            Assert.True(Engine.quit);
            Assert.Equal(2, Gui.currentpanel);
        }
        Assert.Equal(2, Regex.Matches(Output, "SJ exitGame").Count);
        // The start's own loop stops reading once the game quits.
        Engine.quit = false;
        Console.SetIn(new StringReader("OnQuit\nPlayGame\n"));
        // Runs the program's top-level statements with this input; they load the menu and read
        // lines until quit or end of input.
        typeof(Host).Assembly.EntryPoint.Invoke(null, new object[] { Array.Empty<string>() });
        Assert.DoesNotContain("SJ advert: 地图场景界面", Output);
    }

    [Fact]
    public void ReloadThroughAnAdvert()
    {
        Load(2);
        // With 30 bullets and 90 ammo the reload button is expected to be hidden; once both are 0,
        // one frame shows it.
        Assert.False(Host.shop.reloadButton.activeSelf);
        var weapon = PlayerWeapons.instance.CurrentWeaponBehaviorComponent;
        weapon.ammo = 0;
        weapon.bulletsLeft = 0;
        Engine.Frame();
        Assert.True(Host.shop.reloadButton.activeSelf);
        Type("reloadThroughCashFun");
        // One typed line is expected to refill ammo to 60 and hide the button again.
        Assert.Equal(60, weapon.ammo);
        Assert.False(Host.shop.reloadButton.activeSelf);
    }
}
