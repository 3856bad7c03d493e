/*
 * Drives one bulletin post view. The post comes either from Init, called by a panel after
 * instantiation, or from the PopupObserver open event when shown as a modal. Both paths hand the
 * post's display items to the child display components linked by id. ButtonClicked runs every
 * action the post attaches to the pressed button, in list order. Several actions report to the
 * server through a durable GameSparks log event whose response removes the post from
 * BulletinModule.Posts.
 */
#region

using System;
using System.Collections.Generic;
using DoozyUI;
using GA;
using GA.Analytic;
using GA.UI;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Prirofen.Gamesparks.Modules.Bulletin;

#endregion

namespace Prirofen.Social.Bulletin
{
    public class BulletinBox : MonoBehaviour
    {
        /// <summary>
        /// Links a display item id from the post data to the component that renders it; the links
        /// are filled in the inspector.
        /// </summary>
        [Serializable]
        private class DisplayItemReference
        {
            public string itemId;
            public BulletinDisplayItem displayItem;
        }

        /// <summary>
        /// Shape of the JSON in an openpopup action's content: the prefab to open and the content
        /// passed to it.
        /// </summary>
        [Serializable]
        private class PopupContentModel
        {
            public string prefabName;
            public string content;
        }

        #region Members

        public PopupObserver popupObserver;

        [SerializeField] private List<DisplayItemReference> displayItemLinks;

        private BulletinPost myPost;

        #endregion

        #region Unity Callbacks

        // Use this for initialization
        void Start ()
        {
            // Falls back to a PopupObserver on this object or its children when none is assigned.
            if (popupObserver == null)
            {
                popupObserver = GetComponentInChildren<PopupObserver>();
            }
            if (popupObserver != null)
            {
                popupObserver.onOpenEvent += OnOpenEvent;
            }
        }

        private void OnOpenEvent(object obj)
        {
            // The open event's argument must be a BulletinPost, or the cast throws.
            myPost = (BulletinPost)obj;
            ProcessDisplayItems();
        }

        #endregion

        #region Internals

        public void Init(BulletinPost post)
        {
            // An inactive instance is activated before its items are set.
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
            myPost = post;
            ProcessDisplayItems();
        }

        // Reads through the display item list and progamatically enables the content found in the display item
        private void ProcessDisplayItems()
        {
            // Items whose uiId matches no link are skipped. When several links share an id, only
            // the first is filled.
            foreach (var item in myPost.displayItems)
            {
                var itemReference = displayItemLinks.Find(x => x.itemId.Equals(item.uiId));
                if (itemReference != null)
                {
                    itemReference.displayItem.SetItem(item);
                }
            }
        }

        public void ButtonClicked(string button)
        {
            // A button can carry several actions, and all matching ones run in order; a button id
            // with no actions runs nothing.
            var actions = myPost.actions.FindAll(x => x.buttonId.Equals(button));

            foreach (var action in actions)
            {
                switch (action.action)
                {
                    case "nothing":
                        break;
                    case "confirm":
                        NetAction(action);
                        // Setting hide keeps the popup handler from choosing this post again.
                        myPost.hide = true;
                        break;
                    case "openpopup":
                        OpenPopup(action);
                        break;
                    case "changescreen":
                        UIManager.SendGameEvent(action.content);
                        break;
                    case "claimreward":
                        NetAction(action);
                        myPost.hide = true;
                        // Also posts a currency_flow notification with the post id and 0.0.
                        Notification.Post("currency_flow", myPost.postId, 0.0);
                        break;
                    case "url":
                        Application.OpenURL(action.content);
                        break;
                    case "animation":
                        Animation(action);
                        break;
                    case "delete":
                        // The post is removed locally at once; NetAction's response removes it
                        // again, which has no effect once it is gone.
                        BulletinModule.Posts.Remove(myPost);
                        myPost.hide = true;
                        NetAction(action);
                        break;
                    // Any other action name is still sent to the server as given.
                    default:
                        NetAction(action);
                        break;
                }
            }
        }

        private void Animation(PostAction action)
        {
        }

        //handles the sending of the netaction 
        private void NetAction(PostAction action)
        {
            // Marked durable, so the SDK queues the request and sends it once a connection is
            // available.
            new GameSparks.Api.Requests.LogEventRequest_bulletin_actionhandler()
                .SetDurable(true)
                .Set_post_id(myPost.postId)
                .Set_button_id(action.buttonId)
                .Set_action(action.action)
                .Send(
                    (LogEventResponse response) =>
                    {
                        BulletinModule.Posts.Remove(myPost);
                    }
            );
        }

        private void OpenPopup(PostAction action)
        {
            // The content must be JSON with prefabName and content fields; for example,
            // {"prefabName":"X","content":"Y"} opens prefab X with "Y".
            var model = JsonUtility.FromJson<PopupContentModel>(action.content);
            DoozyHelper.Get.ShowModalWindow(model.prefabName, model.content);
        }

        #endregion
    }
}
