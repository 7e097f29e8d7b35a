using UnityEngine;

/// <summary>
/// Plays the button, win and fail sounds; the scripts reach it through instance.
/// </summary>
public class AudioManager : MonoBehaviour {

    public static AudioManager instance;
    public AudioSource audioSource;
    public AudioClip buttonClick;
    public AudioClip gameComplete;
    public AudioClip gameFail;

	void Awake () 
	{
        instance = this;
	}

    public void AM_OnButtonClick() {
        audioSource.PlayOneShot(buttonClick);
    }

    public void AM_OnGameComplete() {
        audioSource.PlayOneShot(gameComplete);
    }

    public void AM_OnGameFail() {
        audioSource.PlayOneShot(gameFail);
    }
}
