using UnityEngine;

public class RotateObj : MonoBehaviour {

    private float speed = 40f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Rotates about Y at speed degrees per second, whatever the frame rate.
        this.transform.Rotate(0, -Time.deltaTime * speed, 0);
	}
}
