// The start: a console stand-in for the Unity player. It builds each scene in code, as the
// editor's scene files would hold it (plain objects, no art), runs the frames, and takes taps
// and commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Each Step advances by frames of this length, so "wait N" runs Round(N × 30) steps: "wait 1"
    /// gives 30, "wait 0.1" gives 3 and "wait 0.9" gives 27.
    /// </summary>
    const float FrameTime = 1f / 30;

    public static void Main()
    {
        bool quit = false;
        // Application.Quit raises quitting, so the exit dialog's Yes ends the loop. The screen
        // after that command is still shown, and then the condition stops before another line is
        // read.
        Application.quitting += () => quit = true;
        Start();
        Show();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            Command(line.Trim());
            Show();
        }
    }

    /// <summary>Loads Splash, the first scene, and runs it into the main menu.</summary>
    public static void Start()
    {
        // The order fixes the scene indices: Splash is 0, MainMenu is 1, and Level1 to Level10 are
        // 2 to 11. Loads by name search this list, and Splash's SplashCode loads MainMenu at the
        // end of its first frame.
        var scenes = new List<(string, Action)> { ("Splash", () => Obj("SplashCode").AddComponent<SplashCode>()), ("MainMenu", MainMenu) };
        for (int n = 1; n <= 10; n++)
        {
            // This makes a copy on each pass, because otherwise every lambda would share n, which
            // is 11 once the loop ends.
            int level = n;
            scenes.Add(("Level" + n, () => Level(level)));
        }
        Engine.Start(scenes.ToArray());
        // Runs the Splash frame, which loads the menu, and then the menu's first frame, so the
        // menu's scripts have had Awake and Start.
        Step();
    }

    /// <summary>A button's name taps it; also "wait N" (seconds), "win" and "fail".</summary>
    public static void Command(string line)
    {
        // Both lookups come before the branches. Find only sees objects active in the hierarchy,
        // so a button on a hidden panel can't be tapped. Of two shown buttons with one name, the
        // one made first is taken.
        var button = GameObject.Find(line)?.GetComponent<Button>();
        var level = GameObject.Find("GameController")?.GetComponent<GameController>();
        if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The count is of steps, not frames: a step that loads a scene runs a second frame.
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Step();
            }
        }
        else if ((line == "win" || line == "fail") && level != null)
        {
            // The level's outcome, decided by gameplay that is not part of these scripts.
            if (line == "win")
            {
                level.OnComplete();
            }
            else
            {
                level.OnFail();
            }
            Step();
        }
        else if (button != null)
        {
            button.onClick.Invoke();
            Step();
        }
        else
        {
            Console.WriteLine("No button '" + line + "' is on the screen.");
        }
    }

    // One frame, and one more after a scene load, so that the new scene has started.
    static void Step()
    {
        while (Engine.Frame(FrameTime))
        {
        }
    }

    static void Show()
    {
        // Prints the scene's name, then each active object in the order it was made, indented two
        // spaces per parent and followed by its Text if it has one. A child is not always printed
        // right under its parent.
        Console.WriteLine("== " + Engine.Scene);
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<Text>();
            Console.WriteLine(new string(' ', Depth(o) * 2) + o.name + (text == null ? "" : ": " + text.text));
        }
    }

    static int Depth(GameObject o)
    {
        return o.transform.parent == null ? 0 : 1 + Depth(o.transform.parent.gameObject);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // A null parent leaves the object at the top. Made inactive, the object and all its
        // children are hidden from Find, and their scripts get no calls.
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    // A button that calls a handler of the scripts; without one, a plain object.
    static GameObject Tap(string name, GameObject parent, Action onClick)
    {
        var o = Obj(name, parent);
        if (onClick != null)
        {
            o.AddComponent<Button>().onClick.AddListener(onClick);
        }
        return o;
    }

    static void Audio()
    {
        // Each scene makes its own AudioManager. The clips carry only names, which the console
        // sound prints as "Sound: click" and so on.
        var o = Obj("AudioManager");
        var audio = o.AddComponent<AudioManager>();
        audio.audioSource = o.AddComponent<AudioSource>();
        audio.buttonClick = new AudioClip { name = "click" };
        audio.gameComplete = new AudioClip { name = "complete" };
        audio.gameFail = new AudioClip { name = "fail" };
    }

    static void MainMenu()
    {
        // Scripts' fields are set here after AddComponent. In this engine Awake runs only in the
        // next frame, so the fields are in place by then.
        Obj("CallBackManager").AddComponent<CallBackManager>();
        Audio();
        var mm = Obj("mmManager").AddComponent<mmManager>();
        mm.mPanel = Obj("mPanel");
        Tap("Play", mm.mPanel, mm.Play);
        Tap("MoreFun", mm.mPanel, mm.MoreFun);
        Tap("RateUs", mm.mPanel, mm.RateUs);
        // The lambda reads mm.exitPanel when tapped, which is why it can be bound before the next
        // line assigns it.
        Tap("Exit", mm.mPanel, () => mm.exitPanel.SetActive(true));
        mm.exitPanel = Obj("exitPanel", null, false);
        Tap("Yes", mm.exitPanel, mm.Yes);
        Tap("No", mm.exitPanel, mm.No);
        mm.Gift_Begin_obj = Obj("Gift_Begin_obj");
        Tap("CloseBeginGift", mm.Gift_Begin_obj, mm.Gift_Close);
        mm.Gift_Play_obj = Obj("Gift_Play_obj");
        Tap("ClosePlayGift", mm.Gift_Play_obj, mm.playCLOSE);

        mm.wPanel = Obj("wPanel", null, false);
        var wm = mm.wPanel.AddComponent<WeaponManager>();
        // Slot 0 is null, so Buy1 and Video1 become plain objects with no handler.
        Action[] buy = { null, wm.BuyWeapon2, wm.BuyWeapon3, wm.BuyWeapon4 };
        Action[] video = { null, wm.VDWeapon2, wm.VDWeapon3, wm.VDWeapon4 };
        wm.Weapon = new GameObject[4];
        wm.chose = new GameObject[4];
        wm.lockButton = new GameObject[4];
        wm.VDButton = new GameObject[4];
        wm.cashtxt = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Buttons and objects are numbered 1 to 4 while the arrays run 0 to 3. n is also a
            // per-pass copy for the lambda.
            int n = i + 1;
            Tap("Weapon" + n, mm.wPanel, () => wm.OnClickWeapon(n));
            wm.Weapon[i] = Obj("Gun" + n, mm.wPanel, i == 0);
            wm.Weapon[i].AddComponent<RotateObj>();
            wm.chose[i] = Obj("Chosen" + n, mm.wPanel, i == 0);
            wm.lockButton[i] = Tap("Buy" + n, mm.wPanel, buy[i]);
            wm.cashtxt[i] = wm.lockButton[i].AddComponent<Text>();
            wm.VDButton[i] = Tap("Video" + n, mm.wPanel, video[i]);
        }
        wm.nextbutton = Tap("Next", mm.wPanel, mm.MoveLevelPanel);
        Tap("Back", mm.wPanel, mm.BackMainMenu);

        mm.lPanel = Obj("lPanel", null, false);
        Tap("Beginner", mm.lPanel, mm.chujiLevel);
        Tap("Advanced", mm.lPanel, mm.gaojiLevel);
        mm.buyMode2 = Tap("BuyMode2", mm.lPanel, mm.BuyMode2);
        mm.vDMode2 = Tap("VideoMode2", mm.lPanel, mm.VDMode2);
        Obj("Badge", mm.lPanel).AddComponent<HideWhenMode2Bought>();
        Tap("Back", mm.lPanel, mm.BackWeaponPanel);

        mm.mode1 = Obj("mode1", null, false);
        var mode1 = mm.mode1.AddComponent<LevelManager>();
        // Mode 1 holds levels 1 to 3 and mode 2 holds levels 4 to 10. Each pick, Ok and back
        // handler goes to that mode's own manager.
        Levels(mm, mm.mode1, 1, 3, mode1.OnClickLevel, mode1.Ok, mm.BackModeSelection1, out mode1.lockImg, out mode1.dialog);
        mm.mode2 = Obj("mode2", null, false);
        var mode2 = mm.mode2.AddComponent<LevelManager1>();
        Levels(mm, mm.mode2, 4, 10, mode2.OnClickLevel, mode2.Ok, mm.BackModeSelection2, out mode2.lockImg, out mode2.dialog);

        mm.Loading = Obj("Loading", null, false);
        mm.Loading.AddComponent<LoadingManager>();
        var coins = Obj("Coins");
        coins.AddComponent<CashCalculate>().txt = coins.AddComponent<Text>();
    }

    static void Levels(mmManager mm, GameObject mode, int first, int last, Action<int> pick, Action ok, Action back, out GameObject[] lockImg, out GameObject dialog)
    {
        // There is one lock per level, indexed from the mode's first level: 3 locks for levels 1
        // to 3 and 7 for levels 4 to 10, with Lock4 at index 0.
        lockImg = new GameObject[last - first + 1];
        for (int n = first; n <= last; n++)
        {
            int level = n;
            // The lock is a child of its level button, so hiding the lock leaves the button shown,
            // while hiding the mode hides both.
            lockImg[n - first] = Obj("Lock" + n, Tap("Level" + n, mode, () => pick(level)));
        }
        dialog = Obj("dialog", mode, false);
        Tap("Ok", dialog, ok);
        Tap("Start", mode, mm.MoveLoadingPanel);
        Tap("Back", mode, back);
    }

    static void Level(int n)
    {
        Audio();
        var gc = Obj("GameController").AddComponent<GameController>();
        gc.totalTime = Constant.timeArr[n - 1];
        gc.mainPanel = Obj("mainPanel");
        Tap("Pause", gc.mainPanel, gc.OnPause);
        gc.pausePanel = Obj("pausePanel", null, false);
        Tap("Resume", gc.pausePanel, gc.OnResume);
        Tap("Restart", gc.pausePanel, gc.OnRestart);
        Tap("Menu", gc.pausePanel, gc.MainMenu);
        // Restart and Menu exist in both panels. When both panels are shown, Find takes the pause
        // panel's button, since it was made first.
        gc.gFailPanel = Obj("gFailPanel", null, false);
        Tap("Restart", gc.gFailPanel, gc.OnRestart);
        Tap("Menu", gc.gFailPanel, gc.MainMenu);
        gc.gCompletePanel = Obj("gCompletePanel", null, false);
        gc.xiayiguan = Tap("Next", gc.gCompletePanel, gc.NextLevel);
        Tap("Menu", gc.gCompletePanel, gc.MainMenu);
    }
}
