/*
 * Shows bulletin popups one at a time. Start reads the start and repeat delays from global
 * settings and starts a coroutine. After the start delay, the coroutine checks every iterateDelay
 * seconds whether the blocker controller's opened list is empty. If it is, it opens the first
 * popup-type post that is not hidden as a modal window.
 */
namespace GA.Social.Bulletin
{
	using System.Collections;
	using GA.UI;
	using Prirofen.Gamesparks.Modules.Bulletin;
	using UnityEngine;

	public class BulletinPopupHandler : MonoBehaviour
	{
        #region Members

        /// <summary>
        /// These inspector values are overwritten in Start by the global popup settings.
        /// </summary>
        public float delay = 5f;
        public float iterateDelay = 3f;

		#endregion

		#region Unity Callbacks

		// Use this for initialization
		void Start()
		{
			Debug.Log("BulletinPopup handler started ");
			delay = GameManager.Get.globalSettings.popupHandler.startDelay;
			iterateDelay = GameManager.Get.globalSettings.popupHandler.iterateDelay;
            ShowPopups();
		}

		void OnDestroy()
		{
		}

		#endregion

		#region Internals

		private void ShowPopups()
		{
			StartCoroutine(PopupRoutine());
		}

		void ShowPostItem(BulletinPost post)
		{
			Debug.Log("Show Popup Post " + post.postId);
            DoozyHelper.Get.ShowModalWindow(post.prefabName, post);
		}

		IEnumerator PopupRoutine()
		{
			Debug.Log("Popup showing courtine started ");
			yield return new WaitForSeconds(delay);
			while (true)
			{
				// A popup is opened only when no window is in openedList. The same post is picked
				// again on later passes unless its hide flag has been set.
				if (UIDoozyBlockerController.Get.openedList.Count < 1)
				{
					// show the first alert post that is not hidden
					foreach (BulletinPost p in BulletinModule.Posts)
					{
						if (p.postType == PostTypes.Popup)
						{
							if (!p.hide)
							{
                                ShowPostItem(p);
								break;
							}
						}
					}
				}
				yield return new WaitForSeconds(iterateDelay);
			}
		}

		void BoardUpdate() { Debug.LogFormat("Boardupdate callback executed"); }

		#endregion
	}
}
