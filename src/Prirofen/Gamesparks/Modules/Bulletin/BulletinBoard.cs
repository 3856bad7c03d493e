/*
 * Holds bulletin posts in a static list shared by every BulletinModule. When event_bulletin_update
 * fires, BoardUpdate reads a JSON string from the event's first argument and parses it with
 * JsonUtility into an object with a posts list. It then replaces the whole list and calls
 * updateCallback. AddPost appends a post unless one with the same postId is already present. The
 * other classes are serializable data shapes for posts, their display items and their button
 * actions, plus tables of constants for the type fields.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using UnityEngine;
using Prirofen.Core;

namespace Prirofen.Gamesparks.Modules.Bulletin
{
    public class BulletinModule : MonoBase
    {
        public const string EventIDBoardUpdate = "event_bulletin_update";

        [System.Serializable]
        class BoardUpdateModel
        {
            [SerializeField]
            public List<BulletinPost> posts;
        }

        public static System.Action updateCallback;

        private static List<BulletinPost> _posts;
        /// <summary>
        /// The list is created on first read, so Posts never returns null, even before any update
        /// or after an update that sets _posts to null.
        /// </summary>
        public static List<BulletinPost> Posts { get {
                if (_posts == null)
                {
                    _posts = new List<BulletinPost>();
                }
                return _posts; } }

        void Start()
        {
            AddListener(EventIDBoardUpdate, BoardUpdate);
            base.Start();
        }

        void BoardUpdate(EventInfo info)
        {
            string str = info.Get<string>(0);
            BoardUpdateModel model = JsonUtility.FromJson<BoardUpdateModel>(str);
            // The update replaces the list rather than merging into it, so posts added with
            // AddPost are lost unless the JSON also contains them.
            _posts = model.posts;
            if (updateCallback != null)
            {
                updateCallback();
            }
        }

        public static void AddPost(BulletinPost post)
        {
            // Posts are matched by postId only. For example, a second post with id abc but
            // different content is ignored and the first one is kept.
            if (Posts.FindIndex((p) => p.postId == post.postId) >= 0)
            {
                return;
            }
            Posts.Add(post);
        }
    }


    public class PostTypes
    {
        public const int Board = 0x00;
        public const int Popup = 0x01;
        public const int Notification = 0x02;
    }

    public class ActionTypes
    {
        public const string Nothing = "nothing";
        public const string Confirm = "confirm";
        public const string OpenPopup = "openpopup";
        public const string Screen = "changescreen";
        public const string ClaimReward = "claimreward";
        public const string URL = "url";
        public const string Animation = "animation";
        public const string Delete = "delete";
    }

    public class DisplayItemType
    {
        public const int Text = 0;
        public const int Image = 1;
        public const int Button = 2;
        public const int AudioClip = 3;
    }

    [System.Serializable]
    public class PostAction
    {
        public string buttonId;
        public string action;
        public string content;
    }

    [System.Serializable]
    public class DisplayItem
    {
        public string uiId;
        public bool enabled;
        public int uiType;
        public string content;
    }

    [System.Serializable]
    public class BulletinPost
    {
        public long createdAt;
        public string postId;
        public string prefabName;
        public bool hide;
        /// <summary>
        /// The default of -1 matches none of the PostTypes values 0 to 2.
        /// </summary>
        public int postType = -1;
        public string category;
        public List<PostAction> actions;
        public List<DisplayItem> displayItems;
        public string content;
        /// <summary>
        /// This constructor leaves the actions and displayItems lists null.
        /// </summary>
        public BulletinPost(string postId, int postType, string prefabName, string content = null)
        {
            this.postId = postId;
            this.postType = postType;
            this.prefabName = prefabName;
            this.content = content;
        }
    }
}
