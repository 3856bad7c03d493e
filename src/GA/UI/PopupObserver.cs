using System;
using System.Collections;
using DoozyUI;

namespace GA.UI
{
    /// <summary>
    /// Sits on a modal window: hands the window's scripts the payload it was opened with, once they
    /// have started.
    /// </summary>
    public class PopupObserver : MonoBase
    {
        public Action<object> onOpenEvent;
        public UIElement element;

        protected override void Awake()
        {
            base.Awake();
            if (element == null)
            {
                element = GetComponentInChildren<UIElement>();
            }
            element.onHide.AddListener(Closed);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Closed();
        }

        /// <summary>
        /// A hidden window is no longer open.
        /// </summary>
        private void Closed()
        {
            UIDoozyBlockerController.Get.openedList.Remove(element);
        }

        public void Open(object payload)
        {
            StartCoroutine(OpenWhenStarted(payload));
        }

        private IEnumerator OpenWhenStarted(object payload)
        {
            yield return null;
            if (onOpenEvent != null)
            {
                onOpenEvent(payload);
            }
        }
    }
}
