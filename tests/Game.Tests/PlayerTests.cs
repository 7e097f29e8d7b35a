/*
 * Plays the example's scenes through Player.Command, tapping buttons by name and waiting in
 * frames. The tests check saved settings, which objects are shown, the console output and the
 * calls the Android activity records. Each test starts from the constructor's fresh run. The
 * engine, settings and activity are static, so the assembly's tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs, through the scenes as the example builds them, tapping the same buttons.
public class PlayerTests
{
    StringWriter output = new StringWriter();

    // A new run with nothing saved, already in the main menu.
    public PlayerTests()
    {
        // Set before Player.Start, so the addresses, sounds and Android calls printed by the start
        // are captured as well.
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        AndroidActivity.Calls.Clear();
        AndroidActivity.Paid = false;
        Player.Start();
    }

    static void Run(params string[] commands)
    {
        Array.ForEach(commands, Player.Command);
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    static void ReloadMenu()
    {
        // Requests the load. "wait 0.1" is 3 steps, and the first of them builds the new menu and
        // runs its first frame.
        Application.LoadLevel("MainMenu");
        Run("wait 0.1");
    }

    // Into Level<level> through the beginner mode's start button and the loading screen.
    static void Enter(int level)
    {
        // The selection is saved first. Beginner's Start then loads whatever level is selected,
        // even one of mode 2, and "wait 1" covers the loading second.
        PlayerPrefs.SetInt(Constant._LevelSelected, level);
        Run("Play", "Next", "Beginner", "Start", "wait 1");
        Assert.Equal("Level" + level, Engine.Scene);
    }

    [Fact]
    public void FirstStartSavesTheDefaultsAndShowsTheCoins()
    {
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(500f, PlayerPrefs.GetFloat(Constant._Cash));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._LevelSelected));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._LevelCompleted));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon1));
        Assert.True(PlayerPrefs.HasKey(Constant._Weapon4));
        Assert.Equal(0, PlayerPrefs.GetInt(Constant._Weapon2) + PlayerPrefs.GetInt(Constant._Weapon3) + PlayerPrefs.GetInt(Constant._Weapon4));
        Assert.Equal("金币：500", GameObject.Find("Coins").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void MenuNavigationAndTheExitDialog()
    {
        // Play shows wPanel, Next shows lPanel and Beginner shows mode1. Back returns to lPanel,
        // and Advanced opens mode2.
        Run("Play", "Next", "Beginner", "Back", "Advanced");
        Assert.True(Shown("mode2") && !Shown("mode1") && !Shown("lPanel"));
        Run("Back", "Back");
        Assert.True(Shown("wPanel") && !Shown("lPanel"));
        Run("Back", "RateUs", "MoreFun");
        Assert.True(Shown("mPanel") && !Shown("wPanel"));
        Assert.Contains(Constant.__RateUs, output.ToString());
        Assert.Contains(Constant.__MoreApp, output.ToString());

        Run("Exit", "No");
        Assert.False(Shown("exitPanel"));
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("Exit", "Yes");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void WeaponChoice()
    {
        PlayerPrefs.SetInt(Constant._Weapon3, 1);
        // Weapon 3 is owned, so tapping it saves 3 as the weapon and shows its gun and Next. The
        // unowned weapon 2 neither changes the saved choice nor shows Next.
        Run("Play", "Weapon3");
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._Weapon));
        Assert.True(Shown("Next") && Shown("Gun3") && !Shown("Gun1"));
        Run("Weapon2");
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._Weapon));
        Assert.False(Shown("Next"));
        Assert.Equal(new[] { "0元购买", "6元购买", "6元购买", "6元购买" }, Array.ConvertAll(WeaponManager.instance.cashtxt, t => t.text));
    }

    [Fact]
    public void LevelChoiceInBothModes()
    {
        // With level 2 completed, Level3 is locked in mode 1 and opens the dialog, while Level2 is
        // saved as selected.
        PlayerPrefs.SetInt(Constant._LevelCompleted, 2);
        Run("Play", "Next", "Beginner", "Level3");
        Assert.True(Shown("dialog"));
        Run("Ok", "Level2");
        Assert.False(Shown("dialog"));
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._LevelSelected));

        PlayerPrefs.SetInt(Constant._LevelCompleted, 5);
        // In mode 2 the locked Level6 neither changes the selection nor opens a dialog. The locks
        // are hidden up to the completed level 5.
        Run("Back", "Advanced", "Level6");
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._LevelSelected));
        Assert.False(Shown("dialog"));
        Run("Level5");
        Assert.Equal(5, PlayerPrefs.GetInt(Constant._LevelSelected));
        Assert.True(!Shown("Lock4") && !Shown("Lock5") && Shown("Lock6") && Shown("Lock10"));
    }

    [Fact]
    public void LoadingOpensTheSelectedLevelAfterOneSecond()
    {
        PlayerPrefs.SetInt(Constant._LevelCompleted, 2);
        // Start shows the loading screen. The 27 steps of "wait 0.9" stay in the menu, and the 3
        // steps of "wait 0.1" bring the total to 30, when Level2 loads.
        Run("Play", "Next", "Beginner", "Level2", "Start", "wait 0.9");
        Assert.True(Shown("Loading"));
        Assert.Equal("MainMenu", Engine.Scene);
        Run("wait 0.1");
        Assert.Equal("Level2", Engine.Scene);
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        Enter(1);
        var level = GameObject.Find("GameController").GetComponent<GameController>();
        Run("Pause");
        // While paused, two seconds of frames leave the timer unchanged. After Resume, "wait 1"
        // takes about a second off, and the range allows for the tap's frame.
        float left = level.totalTime;
        Run("wait 2");
        Assert.Equal(left, level.totalTime);
        Assert.True(Shown("pausePanel"));
        Assert.Contains("ShowPauseAD()", AndroidActivity.Calls);

        Run("Resume", "wait 1");
        Assert.False(Shown("pausePanel"));
        Assert.InRange(level.totalTime, left - 1.1f, left - 0.9f);

        Run("Pause", "Restart");
        // Restart reloads Level1. The old controller is destroyed, so it equals null, and the new
        // one starts at the level's full time with time scale 1.
        Assert.True(level == null);
        Assert.Equal("Level1", Engine.Scene);
        Assert.Equal(Constant.timeArr[0], GameObject.Find("GameController").GetComponent<GameController>().totalTime, 0.1f);
        Assert.Equal(1, Time.timeScale);
        Run("Pause", "Menu");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void WinPaysAndLeadsOnOnlyToLevel2And3WithoutTheModePurchase()
    {
        Enter(1);
        Run("win");
        Assert.Contains("VectoryAD()", AndroidActivity.Calls);
        // Each win pays 600: 500 becomes 1100 here, and after three wins the menu shows 500 + 3 ×
        // 600 = 2300.
        Assert.Equal(1100f, PlayerPrefs.GetFloat(Constant._Cash));
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._LevelCompleted));
        Run("Next");
        Assert.Equal("Level2", Engine.Scene);
        Run("win", "Next");
        Assert.Equal("Level3", Engine.Scene);
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._LevelSelected));
        // Without mode 2 bought, Next after Level3 stays on Level3 and is no longer shown, though
        // level 4 is saved as reached.
        Run("win", "Next");
        Assert.Equal("Level3", Engine.Scene);
        Assert.False(Shown("Next"));
        Assert.Equal(4, PlayerPrefs.GetInt(Constant._LevelCompleted));
        Run("Menu");
        Assert.Equal("金币：2300", GameObject.Find("Coins").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AReplayedWinSavesTheLevelThatNextLoads()
    {
        // Completed is already 3. Replaying Level1 and Level2 doesn't lower it, and Next still
        // goes to the level after the one just won.
        PlayerPrefs.SetInt(Constant._LevelCompleted, 3);
        Enter(1);
        Run("win", "Next");
        Assert.Equal("Level2", Engine.Scene);
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._LevelSelected));
        Run("win");
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._LevelCompleted));
        Run("Next");
        Assert.Equal("Level3", Engine.Scene);
    }

    [Fact]
    public void FailShowsItsPanelAdAndSoundOnce()
    {
        Enter(1);
        // The second fail adds no ad call, no sound and no panel change.
        Run("fail", "fail");
        Assert.True(Shown("gFailPanel") && !Shown("mainPanel"));
        Assert.Single(AndroidActivity.Calls, "FieldAD()");
        Assert.Single(output.ToString().Split('\n'), "Sound: fail");
    }

    [Fact]
    public void WeaponModelsTurn()
    {
        // Rotate wraps the turn of −41.33 degrees to about 318.67.
        Run("Play", "wait 1");
        // -40 degrees a second about y: the tap's frame, then a second of 30 frames.
        Assert.Equal(360 - 40 * 31 / 30f, GameObject.Find("Gun1").transform.eulerAngles.y, 0.01f);
    }

    // The Android activity's answers.

    [Fact]
    public void AWeaponUnlocksOnlyWhenPaid()
    {
        Run("Play", "Weapon2", "Video2");
        WeaponManager.instance.BuyWeapon3();
        // Index 2 skips the start's BuDan() and Gengduo(). The argument is the weapon's number
        // less one: Video2 sends 1 and BuyWeapon3 sends 2.
        Assert.Equal(new[] { "VDWeapon(1)", "BuyWeapon(2)" }, AndroidActivity.Calls.GetRange(2, 2));
        Assert.Equal(0, PlayerPrefs.GetInt(Constant._Weapon2) + PlayerPrefs.GetInt(Constant._Weapon3));
        Assert.True(Shown("Video2") && !Shown("Next"));

        // Once paid, the activity answers BuyGun with that argument. Weapon 3 is saved as owned,
        // weapon 2's buy and video buttons go, and Next shows, and weapon 2 is still selectable
        // after a menu reload.
        AndroidActivity.Paid = true;
        WeaponManager.instance.BuyWeapon3();
        Run("Video2");
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon3));
        Assert.True(!Shown("Video2") && !Shown("Buy2") && Shown("Next"));
        ReloadMenu();
        Run("Play", "Weapon2");
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._Weapon));
        Assert.True(Shown("Next"));
    }

    [Fact]
    public void PaidMode2OpensItAndNextGoesPastLevel3()
    {
        AndroidActivity.Paid = true;
        Run("Play", "Next", "BuyMode2");
        // The mode purchase saves 1 under the key "!!!!" and opens mode 2, with its buy button,
        // video button and badge hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("!!!!"));
        Assert.True(Shown("mode2") && !Shown("BuyMode2") && !Shown("VideoMode2") && !Shown("Badge"));

        ReloadMenu();
        PlayerPrefs.SetInt(Constant._LevelCompleted, 3);
        Enter(3);
        Run("win", "Next");
        Assert.Equal("Level4", Engine.Scene);

        // After the last level the selection stays on a level that exists.
        PlayerPrefs.SetInt(Constant._LevelCompleted, 10);
        ReloadMenu();
        Enter(10);
        // There is no Level11, so Next returns to the menu, and the selection stays 10.
        Run("win", "Next");
        Assert.Equal("MainMenu", Engine.Scene);
        Run("Play", "Next", "Beginner", "Start", "wait 1");
        Assert.Equal("Level10", Engine.Scene);
    }

    [Fact]
    public void GengduoCallBack2UnlocksAllWeaponsAndTurnsTheVideosOff()
    {
        // The message is sent straight to the callback object, as the Java side would send it.
        // Weapons 2, 3 and 4 are each saved as owned, 3 in sum.
        AndroidActivity.UnitySendMessage("CallBackManager", "GengduoCallBack2", "");
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._Weapon2) + PlayerPrefs.GetInt(Constant._Weapon3) + PlayerPrefs.GetInt(Constant._Weapon4));
        // Even a weapon locked again shows no video button now.
        PlayerPrefs.SetInt(Constant._Weapon4, 0);
        Run("Play", "Weapon4");
        Assert.False(Shown("Video4"));
    }

    [Fact]
    public void GiftAnswersPayOnlyOnSuccessAndCloseTheGift()
    {
        // "0" pays nothing and "1" pays 500, so 500 becomes 1000, and both gifts close either way.
        AndroidActivity.UnitySendMessage("mmManager", "GiftBegin_CallBack", "0");
        AndroidActivity.UnitySendMessage("mmManager", "GiftPlay_CallBack", "1");
        Assert.Equal(1000f, PlayerPrefs.GetFloat(Constant._Cash));
        Assert.False(Shown("Gift_Begin_obj") || Shown("Gift_Play_obj"));
    }

    [Fact]
    public void BuDanAndGengduoAreAskedOnceARun()
    {
        // The recorded calls are still just the first start's two, so a second menu load asks for
        // neither again.
        ReloadMenu();
        Assert.Equal(new[] { "BuDan()", "Gengduo()" }, AndroidActivity.Calls);
    }
}
