/*
 * Enable turns local notifications on, runs the GameManager's retry callback when one is set,
 * registers for push notifications and hides the element; close turns local notifications off and
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using GA;
using GA.Social;
using DoozyUI;

public class EnableNotificationsPopUp : MonoBehaviour {

    public Button enableNotificationsButton;
    public Button closeNotificationPopUp;

    public UIElement element;

	public void onClickedEnableNotificationsButton()
	{
        GA.Social.LocalNotificationManager.IsEnabled = true;

        if(MonoSingleton<GameManager>.Get.tryAgainCallback != null)
        {
			MonoSingleton<GameManager>.Get.tryAgainCallback();
        }

		MonoSingleton<PushNotificationManager>.Get.RegisterPushNotification();
		element.Hide();
	}

	public void onClickedCloseNotificationPopUpButton()
	{
        GA.Social.LocalNotificationManager.IsEnabled = false;
		element.Hide();
	}
}
