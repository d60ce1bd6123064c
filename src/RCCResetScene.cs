using UnityEngine;
using UnityEngine.SceneManagement;

public class RCCResetScene : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// GetKeyUp fires once, on release, so holding R reloads the scene only once.
		if (Input.GetKeyUp(KeyCode.R)){

			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

		}

	}

}
