/*
 * Runs the main menu. Start seeds PlayerPrefs defaults on first launch: 500 cash, level 1, weapon
 * 1 owned and weapons 2 to 4 locked. The button methods switch between the main, weapon, level,
 * mode and loading panels, playing a click sound through AudioManager.instance, which must
 * therefore exist before any press. Gift callbacks credit cash based on a string result, and the
 * mode 2 buy and video requests are passed to the Android activity. Update hides both mode 2
 * unlock buttons once the "!!!!" key holds 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mmManager : MonoBehaviour {
    public GameObject mPanel;
    public GameObject wPanel;
    public GameObject lPanel;
    public GameObject Loading;
    public GameObject exitPanel;

    public GameObject Gift_Begin_obj;
    public GameObject Gift_Play_obj;

    public GameObject mode1;
    public GameObject mode2;
    public GameObject buyMode2;
    public GameObject vDMode2;
    public Button GiftBegin;
    public Button GiftPlay;

    /// <summary>
    /// Assigned in Start only while empty, so the first menu to start keeps the static reference.
    /// </summary>
    public static mmManager instance;

    private void Awake()
    {
    }

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Time.timeScale is static and persists across scene loads, so it is reset to normal speed
        // here.
        Time.timeScale = 1;
        // Each default is written only when its key is absent, so existing saves are kept; for
        // example, a player with 1200 cash keeps 1200.
        if (!PlayerPrefs.HasKey(Constant._Cash))
        {

            PlayerPrefs.SetFloat(Constant._Cash, 500f);
        }
        if (!PlayerPrefs.HasKey(Constant._LevelSelected))
        {
            PlayerPrefs.SetInt(Constant._LevelSelected, 1);

        }
        if (!PlayerPrefs.HasKey(Constant._LevelCompleted))
        {
            PlayerPrefs.SetInt(Constant._LevelCompleted, 1);

        }
        if (!PlayerPrefs.HasKey(Constant._Weapon))
        {
            PlayerPrefs.SetInt(Constant._Weapon, 1);

        }
        // Weapon 1 starts at 1 and the others at 0; these are the ownership values WeaponManager
        // reads to decide what is locked.
        if (!PlayerPrefs.HasKey(Constant._Weapon1))
        {
            PlayerPrefs.SetInt(Constant._Weapon1, 1);

        }
        if (!PlayerPrefs.HasKey(Constant._Weapon2))
        {
            PlayerPrefs.SetInt(Constant._Weapon2, 0);

        }
        if (!PlayerPrefs.HasKey(Constant._Weapon3))
        {
            PlayerPrefs.SetInt(Constant._Weapon3, 0);

        }
        if (!PlayerPrefs.HasKey(Constant._Weapon4))
        {
            PlayerPrefs.SetInt(Constant._Weapon4, 0);

        }
        if (PlayerPrefs.GetInt("Hei") == 0)
        {

            vDMode2.SetActive(false);
        }
        // After Start the mode 2 video button is off whatever "Hei" holds, because this line hides
        // it unconditionally.
        vDMode2.SetActive(false);//关闭模式2的视频解锁按钮
    }
    private void Update()
    {
        // Checked every frame, so both buttons disappear as soon as the key becomes 1, even while
        // the menu is open.
        if (PlayerPrefs.GetInt("!!!!") == 1)
        {
            buyMode2.SetActive(false);
            vDMode2.SetActive(false);
        }
    }

    /// <summary>
    /// Only the exact string "0" adds 500 cash, so 500 becomes 1000. Any other value, including
    /// null, only closes the gift object.
    /// </summary>
    public void GiftBegin_CallBack(string num)
    {
        if (num == "0")//支付回调成功
        {
            PlayerPrefs.SetFloat(Constant._Cash, PlayerPrefs.GetFloat(Constant._Cash) + 500);
            Gift_Begin_obj.SetActive(false);//关闭礼包
            return;
        }
        else
        {
            Gift_Begin_obj.SetActive(false);//关闭礼包
        }
    }
    public void Gift_Close()
    {
        Gift_Begin_obj.SetActive(false);
    }

    public void Yes()
    {
        AudioManager.instance.AM_OnButtonClick();
        Application.Quit();

    }
    public void No()
    {
        AudioManager.instance.AM_OnButtonClick();
        exitPanel.SetActive(false);
    }


    #region GiftPlay

    /// <summary>
    /// Same rule as GiftBegin_CallBack, but it closes the in-play gift object.
    /// </summary>
    public void GiftPlay_CallBack(string num)
    {
        if (num == "0")//支付回调成功
        {
            PlayerPrefs.SetFloat(Constant._Cash, PlayerPrefs.GetFloat(Constant._Cash) + 500);
            Gift_Play_obj.SetActive(false);//关闭礼包
            return;
        }
        else
        {
            Gift_Play_obj.SetActive(false);//关闭礼包
        }
    }
    public void playCLOSE()
    {
        Gift_Play_obj.SetActive(false);
    }
    public void playBtn()
    {

    }
    #endregion

    //Screens
    public void Play()
    {
        // Panel flow: Play goes from main to weapon, MoveLevelPanel from weapon to level,
        // chujiLevel and gaojiLevel from level to mode 1 or 2, and MoveLoadingPanel from level to
        // loading. Each Back method reverses one step.
        AudioManager.instance.AM_OnButtonClick();
        wPanel.SetActive(true);
        mPanel.SetActive(false);
    }
    public void MoreFun()
    {
        AudioManager.instance.AM_OnButtonClick();
        // Hands the URL stored in Constant to the platform, which opens it outside the game.
        Application.OpenURL(Constant.__MoreApp);

    }
    public void RateUs()
    {
        AudioManager.instance.AM_OnButtonClick();
        Application.OpenURL(Constant.__RateUs);

    }

    public void MoveLevelPanel()
    {
        AudioManager.instance.AM_OnButtonClick();
        wPanel.SetActive(false);
        lPanel.SetActive(true);
    }

    /// <summary>
    /// Only toggles panels; no scene is loaded here.
    /// </summary>
    public void MoveLoadingPanel()
    {
        AudioManager.instance.AM_OnButtonClick();
        lPanel.SetActive(false);
        Loading.SetActive(true);
    }



    public void BackMainMenu()
    {
        AudioManager.instance.AM_OnButtonClick();
        wPanel.SetActive(false);
        mPanel.SetActive(true);
    }

    public void BackWeaponPanel()
    {
        AudioManager.instance.AM_OnButtonClick();
        wPanel.SetActive(true);
        lPanel.SetActive(false);
    }
    public void BackModeSelection1()
    {
        AudioManager.instance.AM_OnButtonClick();
        lPanel.SetActive(true);
        mode1.SetActive(false);
    }

    public void BackModeSelection2()
    {
        AudioManager.instance.AM_OnButtonClick();
        lPanel.SetActive(true);
        mode2.SetActive(false);
    }

    public void chujiLevel()
    {
        AudioManager.instance.AM_OnButtonClick();
        mode1.SetActive(true);
        lPanel.SetActive(false);
    }

    public void gaojiLevel()
    {
        AudioManager.instance.AM_OnButtonClick();
        mode2.SetActive(true);
        lPanel.SetActive(false);
    }

    #region VD&buy Mode2
    public void BuyMode2()
    {

        // Calls the activity's BuyMode method with no arguments. Locally, the mode 2 buttons are
        // hidden only by Update, once that key reads 1.
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("BuyMode");
        }

    }
    public void VDMode2()
    {

        // Same activity bridge, calling VDMode for the video unlock.
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("VDMode");
        }

    }
    #endregion
  

}
