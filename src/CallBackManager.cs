/*
 * Connects the Unity game to the current Android activity and records purchase and unlock results.
 * Awake keeps one persistent instance. Start calls the activity's BuDan and Gengduo methods. The
 * public callback methods write flags to PlayerPrefs and update weapon or mode UI objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class CallBackManager : MonoBehaviour
{


    public static CallBackManager instance;
    public static String Hei = "1";

    /// <summary>
    /// The first instance survives scene loads and any later copy destroys itself, so the static
    /// instance always points at the surviving object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        // The using blocks release the Java references once each call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {  
                   
                    jo.Call("BuDan");
            }
        }
        Gengduo();
    }

    public void Gengduo()
    {
        Debug.Log("-----更多--------");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Gengduo");
            }
        }
    }

    public void GengduoCallBack()
    {

        PlayerPrefs.SetInt("Hei", 1);

    }

    /// <summary>
    /// Clears the "Hei" flag that GengduoCallBack sets, then unlocks weapons 2 to 4 at once.
    /// </summary>
    public void GengduoCallBack2()
    {

        PlayerPrefs.SetInt("Hei", 0);

        PlayerPrefs.SetInt(Constant._Weapon2, 1);
        PlayerPrefs.SetInt(Constant._Weapon3, 1);
        PlayerPrefs.SetInt(Constant._Weapon4, 1);

    }

    public void ModeCallBack()
    {
        // AudioManager and mmManager are checked for null here, so this callback still writes the
        // flag when they are absent.
        PlayerPrefs.SetInt("!!!!", 1);

        if (AudioManager.instance != null)
        {
            AudioManager.instance.AM_OnButtonClick();
        }

        if (mmManager.instance != null)
        {

            mmManager.instance.buyMode2.SetActive(false);
            mmManager.instance.vDMode2.SetActive(false);
            mmManager.instance.mode2.SetActive(true);
        }

    }

    /// <summary>
    /// The index picks both the weapon key and the UI slot. For example, "2" saves
    /// Constant._Weapon3 and hides lockButton[2] and VDButton[2]. Any value other than "1" to "3"
    /// only logs. Unlike ModeCallBack, this assumes WeaponManager.instance is set.
    /// </summary>
    public void BuyGun(string index)
	{
		
		Debug.Log (" 解锁枪械");
		switch(index)
		{
		case "1":
			PlayerPrefs.SetInt(Constant._Weapon2, 1);
			WeaponManager.instance.lockButton[1].SetActive(false);
			WeaponManager.instance.VDButton [1].SetActive (false);
			WeaponManager.instance.nextbutton.SetActive (true);
			break;
		case "2":
			PlayerPrefs.SetInt(Constant._Weapon3, 1);
			WeaponManager.instance.lockButton[2].SetActive(false);
			WeaponManager.instance.VDButton [2].SetActive (false);
			WeaponManager.instance.nextbutton.SetActive (true);
			break;
		case "3":
			PlayerPrefs.SetInt(Constant._Weapon4, 1);
			WeaponManager.instance.lockButton[3].SetActive(false);
			WeaponManager.instance.VDButton [3].SetActive (false);
			WeaponManager.instance.nextbutton.SetActive (true);
			break;
		}
	}
}
