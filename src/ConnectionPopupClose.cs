/*
 * Shows and hides the Popup/DisconnectClose element by name through UIManager; OnClose instead
 * leaves for the MainMenu scene.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ConnectionPopupClose : MonoBehaviour
{
    public Button closePopUpButton;

    public void Open()
    {
        UIManager.ShowUiElement("Popup/DisconnectClose");
    }

    public void Close()
    {
        UIManager.HideUiElement("Popup/DisconnectClose");
    }

	public void onClickedClosePopUpButton()
	{
        UIManager.HideUiElement("Popup/DisconnectClose");
	}

    public void OnClose()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
