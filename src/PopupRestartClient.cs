/*
 * Loads the SplashLogin scene when RestartClient is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupRestartClient : MonoBehaviour {
	// Use this for initialization
	void Start () 
    {
	}

    public void RestartClient()
    {
		SceneManager.LoadScene("SplashLogin");
    }

}
