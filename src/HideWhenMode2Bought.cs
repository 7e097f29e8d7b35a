using UnityEngine;

public class HideWhenMode2Bought : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("!!!!") == 1)
        {
            this.gameObject.SetActive(false);
        }
    }
}
