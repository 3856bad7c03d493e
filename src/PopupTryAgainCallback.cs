/*
 * Runs the GameManager's shared retry callback only when the manager and the callback exist.
 */
using UnityEngine;
using GA;

public class PopupTryAgainCallback : MonoBehaviour {
	
	public void TryAgain()
	{
		if(MonoSingleton<GameManager>.Get != null && MonoSingleton<GameManager>.Get.tryAgainCallback != null)
        {
			MonoSingleton<GameManager>.Get.tryAgainCallback();
        }
	}
}
