/*
 * Applies the same pick-and-store rule as LevelManager, but a level beyond the completed count is
 * ignored silently and no dialog opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelManager1 : MonoBehaviour {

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
		// Hides the first unLockCount minus 3 images: 5 completed hides two, and 3 or fewer hides
		// none.
		for (int i = 0; i < unLockCount-3; i++)
		{
			lockImg[i].SetActive(false);
		}
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	  
	
	}

	public void OnClickLevel(int val) {

		if (val <= unLockCount)
		{
			temVal = val;

			AudioManager.instance.AM_OnButtonClick();
			PlayerPrefs.SetInt(Constant._LevelSelected, val);
		}
	}
	
	public void Ok()
	{
		AudioManager.instance.AM_OnButtonClick();
		
		dialog.SetActive(false);
	}
}
