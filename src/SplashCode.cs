using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashCode : MonoBehaviour {

	// Use this for initialization
    int value;
	void Start () {
        // Leaves the splash on its first frame, so MainMenu must be in the build scene list.
        SceneManager.LoadScene("MainMenu");
    }
	
	// Update is called once per frame
	void Update () {
    }
}
