/*
 * Drives the weapon selection screen. Start fills the price labels and hides the lock and video
 * buttons. OnClickWeapon shows the chosen weapon model, then either stores it as the current
 * weapon in PlayerPrefs or, when its ownership key is not 1, hides the next button. Unlock
 * requests for weapons 2 to 4 are passed by method name to the current Android activity; this code
 * only reads the ownership keys back. The Inspector arrays are indexed in parallel by weapon slot,
 * and Update keeps every video button off while the "Hei" key reads 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

    /// <summary>
    /// One highlight per weapon, and OnClickWeapon switches on only the entry for the chosen slot,
    /// so this array needs at least four elements.
    /// </summary>
    public GameObject[] chose;
    public GameObject[] Weapon;
    public GameObject[] lockButton;
    public GameObject[] VDButton;
    public Text[] cashtxt;
    public GameObject nextbutton;
    /// <summary>
    /// Set in Start only while empty, so the first WeaponManager to start keeps the static
    /// reference and later copies leave it unchanged.
    /// </summary>
    public static WeaponManager instance;
    private int tempVal;
    /// <summary>
    /// One price per slot, and the first slot costs 0. The length of four drives the loops in Start
    /// and Update, so cashtxt, lockButton and VDButton must each hold at least four entries.
    /// </summary>
    private float[] Wprice = { 0, 6, 6, 6 };
    // Use this for initialization
    void Start () {

        if (instance == null)
        {
            instance = this;
        }

        for (int i = 0; i < Wprice.Length; i++)
        {

            // String concatenation turns a price of 6 into "6" followed by the fixed label text.
            cashtxt[i].text = Wprice[i] + "元购买";
            lockButton[i].SetActive(false);
            VDButton[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetInt returns 0 for a missing key. Until "Hei" is stored as non-zero, every video
        // button is forced off each frame, even one that OnClickWeapon just showed.
        if (PlayerPrefs.GetInt("Hei") == 0)
        {
            for (int i = 0; i < Wprice.Length; i++)
            {
                VDButton[i].SetActive(false);
            }
        }
    }

    #region 武器解锁
    public void BuyWeapon2()
    {
        // Gets the running Android activity through UnityPlayer's static currentActivity field and
        // calls its BuyWeapon method. The argument is the weapon's array index as text, so weapon
        // 2 sends "1". The using blocks release both Java references.
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("BuyWeapon", "1");
        }
    }
    /// <summary>
    /// Same bridge call for weapon 3, passing its array index "2".
    /// </summary>
    public void BuyWeapon3()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("BuyWeapon", "2");
        }
    }
    public void BuyWeapon4()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("BuyWeapon", "3");
        }
    }
    /// <summary>
    /// Sends the video unlock request through the activity's VDWeapon method; like the buy calls,
    /// nothing changes locally here.
    /// </summary>
    public void VDWeapon2()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("VDWeapon", "1");
        }
    }
    public void VDWeapon3()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("VDWeapon", "2");
        }
    }
    public void VDWeapon4()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("VDWeapon", "3");
        }
    }
    #endregion

    /// <summary>
    /// index is 1-based and maps to array slot index - 1. A value outside 1 to 4 matches no case,
    /// so it only hides every weapon and leaves the next button shown.
    /// </summary>
    public void OnClickWeapon(int index)
    {
        // Clears every weapon model and video button first, so only the chosen one is visible
        // afterward. The next button stays shown unless a case below hides it.
        for (int i = 0; i < Weapon.Length; i++)
        {
            Weapon[i].SetActive(false);
            VDButton[i].SetActive(false);
            nextbutton.SetActive(true);
        }
        switch (index)
        {
            case 1:
                Weapon[index - 1].SetActive(true);
                AudioManager.instance.AM_OnButtonClick();
                // Weapon 1's highlight changes only when it is owned. Otherwise the highlights
                // keep their previous state and no video button is offered for it.
                if (PlayerPrefs.GetInt(Constant._Weapon1) == 1)
                {
                    // Only an owned weapon is written as the current choice, so tapping a locked
                    // weapon never overwrites the stored selection.
                    PlayerPrefs.SetInt(Constant._Weapon, 1);
                    lockButton[index - 1].SetActive(false);
                    VDButton[index - 1].SetActive(false);
                    nextbutton.SetActive(true);
                    chose[0].SetActive(true);
                    chose[1].SetActive(false);
                    chose[2].SetActive(false);
                    chose[3].SetActive(false);
                }
                else
                {
                    nextbutton.SetActive(false);
                }
        
                break;
            case 2:
                Weapon[index - 1].SetActive(true);
                AudioManager.instance.AM_OnButtonClick();
                chose[0].SetActive(false);
                chose[1].SetActive(true);
                chose[2].SetActive(false);
                chose[3].SetActive(false);
                if (PlayerPrefs.GetInt(Constant._Weapon2) == 1)
                {

                    PlayerPrefs.SetInt(Constant._Weapon, 2);
                    lockButton[index - 1].SetActive(false);
                    VDButton[index - 1].SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    // For a locked weapon, offers the video unlock button and hides next so the
                    // screen cannot advance with it.
                    VDButton[index - 1].SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;
            case 3:
                Weapon[index - 1].SetActive(true);
                AudioManager.instance.AM_OnButtonClick();
                chose[0].SetActive(false);
                chose[1].SetActive(false);
                chose[2].SetActive(true);
                chose[3].SetActive(false);
                // For example, tapping 3 while _Weapon3 holds 0 leaves _Weapon at its old value,
                // such as 1, shows VDButton[2] and hides the next button.
                if (PlayerPrefs.GetInt(Constant._Weapon3) == 1)
                {
                    PlayerPrefs.SetInt(Constant._Weapon, 3);
                    lockButton[index - 1].SetActive(false);
                    VDButton[index - 1].SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    VDButton[index - 1].SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;
            case 4:
                Weapon[index - 1].SetActive(true);
                AudioManager.instance.AM_OnButtonClick();
                chose[0].SetActive(false);
                chose[1].SetActive(false);
                chose[2].SetActive(false);
                chose[3].SetActive(true);
                if (PlayerPrefs.GetInt(Constant._Weapon4) == 1)
                {
                    PlayerPrefs.SetInt(Constant._Weapon, 4);
                    lockButton[index - 1].SetActive(false);
                    VDButton[index - 1].SetActive(false);
                    nextbutton.SetActive(true);
                }
                else
                {
                    VDButton[index - 1].SetActive(true);
                    nextbutton.SetActive(false);
                }
                break;
        }
       
         
        }
    }
