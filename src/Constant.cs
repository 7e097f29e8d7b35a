/*
 * Holds the PlayerPrefs key names and the static game state shared by the other scripts. Because
 * every member is static, values outlive scene loads until something resets them;
 * GameController.Start clears killEnemy and the three flags, and the level screens and loader read
 * the selected and completed keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constant : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        
	}

    /// <summary>
    /// Key for the float cash total; GameController adds 600 to it per completed level and
    /// CashCalculate reads it every frame.
    /// </summary>
    public static string _Cash = "Cash";

    /// <summary>
    /// The selected key holds the number the loader turns into a scene name, Level plus number; the
    /// completed key caps which numbers the level screens let the player pick.
    /// </summary>
    public static string _LevelSelected = "Selected";
    public static string _LevelCompleted = "Completed";
    public static string _Weapon1 = "UnLockW1";
    public static string _Weapon2 = "UnLockW2";
    public static string _Weapon3 = "UnLockW3";
    public static string _Weapon4 = "UnLockW4";
    public static string _Weapon = "Weapon";

    public static string __RateUs = "https://play.google.com/store/apps/details?id=com.example.app";
    public static string __MoreApp = "https://play.google.com/store/apps/dev?id=0000000000000000000";

    public static int AdsFailCount = 0;
    public static int AdsCompleteCount = 0;

    public static int _CNumber = 0;

    public static int[] enemyArr = { 5, 7, 8, 9, 11, 12, 13,14,15,16 };
    public static int[] timeArr = { 180, 180, 300, 300, 300, 300,300, 250, 300, 300 };
    public static int TotalEnemy = 0;
    public static int killEnemy = 0;
    public static int randomIncrement = 0;
    public static int moveToPosition = 0;
    public static int LevelNo = 0;
   
    public static bool _isCompanionActive = false;
    public static int[] randompos = new int[10];
    public static List<int> sortPos = new List<int>();

    /// <summary>
    /// Reset to false by GameController.Start on each level load; OnPause and OnResume toggle
    /// gamepause.
    /// </summary>
    public static bool gamepause = false;
    public static bool gameover = false;
    public static bool gameComplete = false;
	
}
