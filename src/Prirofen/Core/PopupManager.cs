/*
 * Loads popups from Resources under popups/ and tracks the open ones in a list whose last entry is
 * the focused popup, with the shared UiBlock shown behind it. Opening a popup adds it to the list
 * and refocuses. A popup leaves the list when its OnDestroyObject fires, which refocuses again and
 * raises POPUP_CLOSE. A click on the block raises POPUP_STACK_POP, which closes every listed
 * popup, and Escape closes the top one unless StopBackClose is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Prirofen.Core
{
    public class PopupManager : MonoBase
    {
        public const string UI_BASE_PATH = "popups";
        public const string UI_BLOCK_PATH = "uiBlock";

        public float popTime = 0.3f;

        public AnimationCurve popOpen;
        public AnimationCurve popClose;

        private UiBlock uiBlock;
        List<PopupBase> popups = new List<PopupBase>();

        public bool IsBlocking { get { return popups.Count > 0; } }

        protected override void Start()
        {
            base.Start();
            // The format ignores argument 0, so the block loads from core/uiBlock, not from the
            // popups folder.
            uiBlock = LoadRes<UiBlock>(string.Format("core/{1}", UI_BASE_PATH, UI_BLOCK_PATH), true);
            AddListener("POPUP_STACK_POP", OnPopupPop);
        }

        void OnPopupPop(EventInfo info)
        {
            Clear();
        }

        void FocusPopup()
        {
            if (popups.Count == 0) uiBlock.Hide();
            else
            {
                uiBlock.Show();
                // The block is moved last first and the popup after it, so the popup draws just
                // above the block and both draw above their other siblings.
                uiBlock.transform.SetAsLastSibling();
                PopupBase popup = popups[popups.Count - 1];
                popup.transform.SetAsLastSibling();
                GlobalEvent.Invoke("POPUP_FOCUS", popup);
            }
        }

        public void Clear()
        {
            // Unity defers Destroy, so the popups are still in the list while this loop runs.
            foreach (PopupBase popup in popups)
            {
                popup.Close();
            }
        }

        public void OpenPopup(string name, params object[] data)
        {
            string path = string.Format("{0}/{1}", UI_BASE_PATH, name);
            PopupBase popup = LoadRes<PopupBase>(path, true);
            popup.OnDestroyObject += OnPopupDestroy;
            popup.OpenPopup(data);
            popups.Add(popup);
            FocusPopup();
            GlobalEvent.Invoke("POPUP_OPEN", popups[popups.Count - 1]);
        }

        void OnPopupDestroy(MonoBase mb)
        {
            ClosePopup(mb as PopupBase);
        }

        public void ClosePopup(PopupBase popup)
        {
            if (popups.Count > 0)
            {
                // Find returns null when the popup is not listed, and Remove(null) then returns
                // false, so no refocus happens and no event fires.
                PopupBase remove_popup = popups.Find(pb => pb == popup);
                if (popups.Remove(remove_popup))
                {
                    FocusPopup();
                    GlobalEvent.Invoke("POPUP_CLOSE", remove_popup);
                }
            }
            else
            {
                Debug.LogWarning("popup list out of sync");
            }
        }

        public void ClosePopup(string popid)
        {
            // Unity names instantiated objects with a (Clone) suffix, so popid is the resource
            // name without it. For example, Shop matches Shop(Clone).
            popid += "(Clone)";
            if (popups.Count > 0)
            {
                PopupBase remove_popup = popups.Find(pb => pb.name.Equals(popid));

                // Closing destroys the pop-up, which then leaves the list through OnPopupDestroy,
                // refocusing and raising POPUP_CLOSE; an inactive pop-up stays listed.
                if (remove_popup != null)
                {
                    remove_popup.Close();
                }
            }
            else
            {
                Debug.LogWarning("popup list out of sync");
            }
        }

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (popups.Count > 0)
                {
                    PopupBase popup = popups[popups.Count - 1];
                    // When StopBackClose is set, Escape leaves the top popup open.
                    if (popup.StopBackClose) { }
                    else popup.Close();
                }
            }
        }
    }
}
