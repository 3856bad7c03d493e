/*
 * Loads a window prefab by its Resources name and parents it under this object. Then it shows the
 * window's UIElement, records it as open and passes the payload to its PopupObserver.
 */
using UnityEngine;

namespace GA.UI
{
    /// <summary>
    /// Opens the game's modal windows: prefabs loaded from Resources by name.
    /// </summary>
    public class DoozyHelper : MonoSingleton<DoozyHelper>
    {
        public void ShowModalWindow(string windowName, object payload = null)
        {
            GameObject prefab = Resources.Load<GameObject>(windowName);
            if (prefab == null)
            {
                Debug.LogError("DoozyHelper: no modal window " + windowName);
                return;
            }
            GameObject window = Instantiate(prefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            window.transform.SetParent(transform, false);
            PopupObserver observer = window.GetComponentInChildren<PopupObserver>();
            observer.element.Show();
            // PopupObserver removes this entry again when the element hides or is disabled.
            UIDoozyBlockerController.Get.openedList.Add(observer.element);
            observer.Open(payload);
        }
    }
}
