/*
 * Runs a single level. Start resets time scale and the shared flags, Update counts totalTime down
 * with scaled time, and the public handlers switch panels, freeze time and call activity methods
 * through Unity's Android Java bridge. OnComplete awards cash, advances the stored completed level
 * and writes the next scene name into levelName and the level into Slevel. NextLevel must follow
 * it, because it reads those two fields to store the selection and load the scene. OnFail does its
 * work once per scene instance.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public GameObject mainPanel;
    public GameObject pausePanel;
    public GameObject gFailPanel;
    public GameObject gCompletePanel;

    public GameObject xiayiguan;

    private int levelCount;

    private string levelName;
    private float Minutes;
    private float Hours;
    private float Seconds;
    public float totalTime;


    private PlayerWeapons pw;
    private int tempLevelNo;

    private int Slevel;

    bool failHandled;
	void Awake () 
	{
	}
	void Start ()
	{
        // Restores normal time because pause, complete and fail leave timeScale at 0, and
        // timeScale persists across scene loads, so a restarted or next level would otherwise stay
        // frozen.
        Time.timeScale = 1;
        tempLevelNo = PlayerPrefs.GetInt(Constant._LevelSelected);
        Constant.killEnemy = 0;

        Constant.gameover = false;
        Constant.gamepause = false;
        Constant.gameComplete = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Time.deltaTime is 0 while timeScale is 0, so the countdown stops during pause, fail and
        // complete; nothing here clamps it, so it can go below zero.
        totalTime = totalTime - Time.deltaTime;     
        CalculateTime();
	}

    public void OnRestart() {
        // Reloads the current scene; the new instance's Start resets timeScale and the flags, and
        // failHandled starts false again.
        Application.LoadLevel(Application.loadedLevel);
        pausePanel.SetActive(false);
        AudioManager.instance.AM_OnButtonClick();
    }

    public void OnResume() {
        Time.timeScale = 1;
        Constant.gamepause = false;
        pausePanel.SetActive(false);
        AudioManager.instance.AM_OnButtonClick();
    }
    
    public void OnPause() {
        Time.timeScale = 0;
        // Asks the current Android activity to run its ShowPauseAD method before the pause panel
        // is shown.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowPauseAD");
            }
        }
        Constant.gamepause = true;
        pausePanel.SetActive(true);
        AudioManager.instance.AM_OnButtonClick();
       
    }
    public void MainMenu() {
        Application.LoadLevel("MainMenu");
        AudioManager.instance.AM_OnButtonClick();
    }
    
    public void OnComplete()
    {
        Debug.Log("      胜利  ");

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("VectoryAD");
            }
        }

       
        gCompletePanel.SetActive(true);
        mainPanel.SetActive(false);
        Time.timeScale = 0;
        AudioManager.instance.AM_OnGameComplete();
        // Adds 600 to the stored cash, so 1200 becomes 1800.
        PlayerPrefs.SetFloat(Constant._Cash, PlayerPrefs.GetFloat(Constant._Cash) + 600);
        Slevel = PlayerPrefs.GetInt(Constant._LevelSelected);
        int tempCompleted = PlayerPrefs.GetInt(Constant._LevelCompleted);
        // Only finishing the furthest unlocked level advances progress. With selected 3 and
        // completed 3, the completed key becomes 4 and levelName is Level4; at completed 10 or
        // more, the next scene is MainMenu. Replaying an earlier level, such as selected 2 with
        // completed 5, leaves progress alone and targets Level3.
        if (tempCompleted == Slevel)
        {

            print("11111111111111");
            if (tempCompleted <= 9)
            {
                tempCompleted = tempCompleted + 1;
                PlayerPrefs.SetInt(Constant._LevelCompleted, tempCompleted);
                levelName = "Level" + tempCompleted;
            }
            else
            {
                levelName = "MainMenu";
            }
        }
        else
        {
            print("000000000000");
            // Writes back the value just read, so the selection does not change here; NextLevel
            // does the increment.
            PlayerPrefs.SetInt(Constant._LevelSelected, Slevel);
            levelName = "Level" + (Slevel + 1);
        }
        print(levelName);
        
    }
    public void OnFail() {
        // Repeated fail events in the same scene show the panel, ad and sound only once.
        if (failHandled == false)
        {
            Debug.Log("      失败  ");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("FieldAD");
                }
            }
            Time.timeScale = 0;
            Debug.Log("Constant Ads Call " + Constant.AdsFailCount);

           
            gFailPanel.SetActive(true);
            mainPanel.SetActive(false);
            AudioManager.instance.AM_OnGameFail();
            failHandled = true;
        }
    }
    
    public void NextLevel() {
        // When the stored flag is 1, any next scene loads, and Slevel goes up by one to match
        // levelName unless the target is MainMenu. For example, after finishing Level3 with
        // progress at 3, Slevel becomes 4 and Level4 loads.
        if (PlayerPrefs.GetInt("!!!!") == 1)
        {
            print("buyLevel");
        
            print(levelName);
            if (!levelName.Equals("MainMenu")) Slevel = Slevel + 1;
            PlayerPrefs.SetInt(Constant._LevelSelected, Slevel);
            AudioManager.instance.AM_OnButtonClick();
            SceneManager.LoadScene(levelName);     
        }
        else
        {
          
            print("no buy level");
          
            print(levelName);
            // Without the flag only Level2 and Level3 load; any other target just hides the
            // xiayiguan object and stays in this scene.
            if (levelName.Equals("Level2"))
            {
                Slevel = Slevel + 1;
                PlayerPrefs.SetInt(Constant._LevelSelected, Slevel);
                AudioManager.instance.AM_OnButtonClick();
                SceneManager.LoadScene(levelName);
            }
            else if (levelName.Equals("Level3"))
            {
                Slevel = Slevel + 1;
                PlayerPrefs.SetInt(Constant._LevelSelected, Slevel);
                AudioManager.instance.AM_OnButtonClick();
                SceneManager.LoadScene(levelName);
            }
            else
            {

                xiayiguan.SetActive(false);
               
               
            }
        }

    }
    private void CalculateTime()
    {
        // These are running totals, not clock fields: 125 gives Minutes about 2.08 and Seconds 5.
        Minutes = totalTime / 60;
        // Hours divides the minute total again, so 125 seconds gives about 0.035.
        Hours = Minutes / 60;
        Seconds = totalTime % 60;
       
    }
}
