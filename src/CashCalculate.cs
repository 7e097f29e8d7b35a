using UnityEngine;
using UnityEngine.UI;

public class CashCalculate : MonoBehaviour {

    public static float tcash = 0;
    public Text txt;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
            // Re-read from PlayerPrefs every frame, so saved coin changes show at once.
            tcash = PlayerPrefs.GetFloat(Constant._Cash);
            txt.text = "金币：" + (tcash);
        
    }
}
