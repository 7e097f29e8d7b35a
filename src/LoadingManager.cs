/*
 * Loads the selected level scene after a one-second wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {

    Text lblCount;
    int count;
    int ImageCount;
    AsyncOperation asyn;
    void Start()
    {
        count = 0;
        // WaitForSeconds runs on scaled time, so a timeScale left at 0 would stall the load.
        Time.timeScale = 1;
        StartCoroutine(LevelLoad());
    }
    void OnEnable()
    {
		Debug.Log ("Enable game Object");
    }

    IEnumerator LevelLoad()
	{
       
		yield return new WaitForSeconds(1);
		
		Debug.Log (PlayerPrefs.GetInt(Constant._LevelSelected));
		// Selected 4 loads Level4; an unset key reads 0 and asks for Level0.
		Application.LoadLevel("Level"+PlayerPrefs.GetInt (Constant._LevelSelected));
        
		
		
    }

    
 
}
