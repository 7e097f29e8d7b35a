/*
 * Backs a level-select screen. Start reads the completed count once and hides three lock images,
 * OnClickLevel stores the chosen level for the loader only within that count, and otherwise it
 * opens a dialog that Ok closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    public GameObject[] level;
    public GameObject[] lockImg;
    
    private int temVal;
    private int unLockCount;
    public GameObject dialog;
    public GameObject Loading;
	void Awake () 
	{
       
	}
	void Start () 
	{
        unLockCount = PlayerPrefs.GetInt(Constant._LevelCompleted);
        Debug.Log(unLockCount);
        for (int i = 0; i < 3; i++)
        {
            // Needs at least three lockImg entries; these three are hidden whatever the count.
            lockImg[i].SetActive(false);
        }


	}
	
	// Update is called once per frame
	void Update () 
	{
      

	}

    public void OnClickLevel(int val) {

        // With completed 2, picking 2 stores it as selected, while picking 3 opens the dialog.
        if (val <= unLockCount)
        {
            temVal = val;

            AudioManager.instance.AM_OnButtonClick();
            PlayerPrefs.SetInt(Constant._LevelSelected, val);
        }
        else
        {

            dialog.SetActive(true);
        }
    }

    public void Ok()
    {
        AudioManager.instance.AM_OnButtonClick();

        dialog.SetActive(false);
    }
}
