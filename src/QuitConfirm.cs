/*
 * Quit confirmation for Android. Resume hides the element. Quit does not end the app: it moves the
 * activity task to the background through UnityPlayer's currentActivity and sets a flag, so the
 * next resume loads the Scene/MainMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;
using UnityEngine.SceneManagement;

public class QuitConfirm : MonoBehaviour {

    public Button resumeButton;
    public Button quitButton;

    public UIElement element;

    private bool exitedOnBackButton = false;

    public void onClickedResumeButton()
    {
        if(element != null)
        {
            element.Hide();
        }

    }

    public void onClickedQuitButton()
    {
        CustomApplicationQuit();
    }


    void CustomApplicationQuit()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                exitedOnBackButton = true;
                currentActivity.Call<bool>("moveTaskToBack", true);
            }
        }
    }



    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
        }

        else
        {
            // Only the first resume after that quit reloads the scene; clearing the flag keeps
            // later resumes from reloading it.
            if (exitedOnBackButton)
            {
                exitedOnBackButton = false;
                SceneManager.LoadScene("Scene/MainMenu");
            }
        }
    }
}
