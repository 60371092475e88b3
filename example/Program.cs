// The start: does the part of the engine and the scene files. It loads the main menu, then reads
// typed lines: "METHOD [ARG]" clicks the button that calls that public method, "wait SECONDS" runs
// frames, "key Escape" holds the key for one frame. After each line it prints the screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Runs the game as a console: Engine builds scenes through Host.Scene, Type turns each input line
// into a method call, key press or run of frames, and Show prints the active Text, Image and
// Button objects. Host.gui and Host.shop are replaced on every build, so both follow the current
// scene. The menu, build index 1, gets one frame so that its behaviours run Start before the first
// screen prints.
Engine.buildScene = Host.Scene;
Engine.LoadScene(1);
Engine.Frame();
Host.Show();
string line;
// Ends at end of input or once Application.Quit sets Engine.quit; a failing line prints its
// message and the screen is still shown.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Host.Type(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
    Host.Show();
}

public static class Host
{
    public static GuiManager gui;
    public static BulletShop shop;

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Awake runs inside AddComponent even on an inactive object; Start waits for a frame in which
    /// the object is active.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static GameObject[] Buttons(string name, GameObject parent, int count, bool interactable) =>
        Enumerable.Range(1, count).Select(i => { var b = Add<Button>(name + i, parent); b.interactable = interactable; return b.gameObject; }).ToArray();

    /// <summary>
    /// Only the first entry starts active, so each browser opens on entry 1.
    /// </summary>
    static GameObject[] Entries(string name, GameObject parent, params string[] texts) =>
        texts.Select((t, i) => Label(name + (i + 1), parent, t, i == 0).gameObject).ToArray();

    // Builds the scene of a build index as its scene file would: 1 is the main menu, 2 to 4 the
    // chapters. A scene opens on its first panel (0 in the menu, 2 in a chapter).
    public static void Scene(int index)
    {
        var canvas = Obj("Canvas");
        // Any GuiManager Awake runs here, before the fields below are set; its Start runs on the
        // first frame, after them.
        gui = Obj("GuiManager").AddComponent<GuiManager>();
        string[] panels = { "Main", "ChapterSelect", "Hud", "Pause", "Fail", "Complete", "Loading", "About", "Quit", "Guns",
            "Locations", "Enemies", "Medals", "Chapter1", "Chapter2", "Chapter3", "Settings", null, "Revive" };
        // Index 17 has no panel and stays null in uiPanels. Only the opening panel is active: Main
        // (0) for index 1, Hud (2) for 2 to 4.
        var p = gui.uiPanels = panels.Select((n, i) => n == null ? null : Obj(n + "Panel", canvas, i == (index == 1 ? 0 : 2))).ToArray();
        gui.totalCointText = Label("Coins", p[0]);
        gui.Appversion = Label("Version", p[0]);
        gui.totalCointText1 = new[] { Label("ChapterSelectCoins", p[1]), Label("MedalCoins", p[12]) };
        gui.totalCoinGunText = Label("GunCoins", p[9]);
        gui.gunPriceText = Label("GunPrice", p[9]);
        gui.gunPrice = new[] { 0, 1000, 2000, 3000 };
        gui.Damage = Add<Image>("Damage", p[9]);
        gui.Accuracy = Add<Image>("Accuracy", p[9]);
        gui.Range = Add<Image>("Range", p[9]);
        gui.buyBtn = Add<Button>("Buy", p[9], false).gameObject;
        gui.selectBtn = Add<Button>("Select", p[9]).gameObject;
        gui.GunDiscription = Entries("Gun", p[9], "M1911", "M9", "AK47", "M4");
        gui.LoactionDiscription = Entries("Location", p[10], "Location 1", "Location 2", "Location 3");
        gui.EnemyDiscription = Entries("Enemy", p[11], "Enemy 1", "Enemy 2", "Enemy 3");
        gui.Medals = Enumerable.Range(1, 15).Select(i => Add<Image>("Medal" + i, p[12])).ToArray();
        gui.star1 = new Sprite { name = "star1" };
        gui.star2 = new Sprite { name = "star2" };
        gui.star3 = new Sprite { name = "star3" };
        gui.levelButtons = Buttons("Chapter", p[1], 3, false);
        gui.SublevelButtons = Buttons("Level1-", p[13], 5, true);
        gui.SublevelButtons2 = Buttons("Level2-", p[14], 5, true);
        gui.SublevelButtons3 = Buttons("Level3-", p[15], 5, true);
        gui.loadingImage = Add<Image>("LoadingBar", p[6]);
        gui.loadingImage.fillAmount = 0;
        gui.timeRemainsImage = Add<Image>("ReviveCountdown", p[18]);
        gui.healthText = Label("Health", p[2], "100");
        gui.rateuspanel = Label("RateUs", canvas, "Rate us?", false).gameObject;
        gui.CanvaceIndicator = Label("Indicator", canvas, "indicator", false).gameObject;
        gui.controlManager = Label("Controls", canvas, "controls").gameObject;
        // Cleared so that a menu built after a chapter leaves Type no old shop to call.
        shop = null;
        if (index > 1)
        {
            var player = gui.player = Obj("Player").AddComponent<FPSPlayer>();
            player.hitPoints = 100;
            gui.playerhealth = 100;
            var weapons = Add<PlayerWeapons>("Weapons", player.gameObject);
            var weapon = weapons.CurrentWeaponBehaviorComponent = Add<WeaponBehavior>("Weapon", weapons.gameObject);
            weapon.bulletsLeft = 30;
            weapon.ammo = 90;
            gui.visiblebody = Obj("VisibleBody", weapons.gameObject);
            shop = Obj("BulletShop", canvas).AddComponent<BulletShop>();
            shop.reloadButton = Add<Button>("Reload", p[2]).gameObject;
            shop.totalCashText = Label("HudCoins", p[2]);
            shop.totalCashTextAni = Label("HudCoinsAni", p[2]);
        }
    }

    // One typed line, then a frame.
    public static void Type(string line)
    {
        // An empty line leaves words[0] empty, matches no method and returns without a frame.
        var words = line.Trim().Split(' ', 2);
        if (words[0] == "wait")
        {
            // n is the wait in frames of 0.02 s; the loop runs n - 1 of them and the frame after
            // the branches makes n. For "wait 2.9", n = 145: 144 here plus 1, which is 2.9 s at
            // timeScale 1.
            for (int n = (int)Math.Round(float.Parse(words[1]) / Engine.frameLength); n > 1; n--)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "key")
        {
            // The key is held through this frame; after Release the closing frame sees GetKeyUp,
            // which Input clears at the end of that frame.
            var key = Enum.Parse<KeyCode>(words[1]);
            Input.Press(key);
            Engine.Frame();
            Input.Release(key);
        }
        else
        {
            // An int when it parses ("GunDetailSwitch -1" passes -1), otherwise the raw string,
            // and null when absent; Engine.Call drops it for a method without parameters.
            object arg = words.Length < 2 ? null : int.TryParse(words[1], out var number) ? number : words[1];
            // gui is tried first, and only public instance methods declared on the type itself
            // count, so an inherited method matches neither behaviour.
            MonoBehaviour target = new MonoBehaviour[] { gui, shop }.FirstOrDefault(b =>
                b != null && b.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
            if (target == null)
            {
                Console.WriteLine("no button calls " + words[0]);
                return;
            }
            target.gameObject.SendMessage(words[0], arg);
        }
        // Each build makes a new GuiManager, so a changed reference means the frame ended in a
        // scene load.
        var before = gui;
        Engine.Frame();
        // A scene loaded at the end of the frame runs its Start before the screen shows it.
        if (gui != before)
        {
            Engine.Frame();
        }
    }

    // What the screen shows: each active object with a Text, Image or Button.
    public static void Show()
    {
        Console.WriteLine($"== scene {SceneManager.GetActiveScene().buildIndex}, panel {gui.currentpanel}");
        // Objects come in creation order, so lines follow the build order in Scene; children of an
        // inactive panel are skipped, and an object with several of these components prints a line
        // for each.
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var button = o.GetComponent<Button>();
            if (text != null)
            {
                Console.WriteLine($"   {o.name}: {text.text}");
            }
            if (image != null)
            {
                Console.WriteLine($"   {o.name}: fill {image.fillAmount}" + (image.sprite == null ? "" : ", " + image.sprite.name));
            }
            if (button != null)
            {
                Console.WriteLine($"   {o.name}: [" + (button.interactable ? "button" : "locked") + "]");
            }
        }
    }
}
