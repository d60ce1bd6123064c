using UnityEngine;

public class movetonext : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Invoke runs on scaled time, so a timeScale of zero left by an earlier scene would stop
        // the load from ever firing.
        Time.timeScale = 1f;
        Invoke("shah", 4f);
	}
	void shah()
    {

        // Loads the next scene in build order.
        Application.LoadLevel(Application.loadedLevel + 1);

    }
	// Update is called once per frame
	void Update () {
	
	}
}
