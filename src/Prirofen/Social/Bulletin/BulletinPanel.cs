/*
 * Lists board posts under a content object. On Start, and each time BulletinModule raises
 * updateCallback, it destroys the boxes it made before. Then, for each Board post whose category
 * is in categories, it loads the post's prefab from Resources under resourceLocation, parents it
 * under content and initialises its BulletinBox. The callback is removed in OnDestroy so the
 * module stops calling a destroyed panel.
 */
#region

using System.Collections.Generic;
using Prirofen.Gamesparks.Modules.Bulletin;
using UnityEngine;

#endregion

namespace Prirofen.Social.Bulletin
{
    public class BulletinPanel : MonoBase
    {
        #region Properties

        /// <summary>
        /// This field is static, so a change affects every panel; prefab paths are built as
        /// resourceLocation/prefabName.
        /// </summary>
        public static string resourceLocation = "UI/Bulletin";

        #endregion

        #region Members

        public GameObject content;
        public List<string> categories;

        /// <summary>
        /// Boxes this panel created, so the next refresh can destroy them.
        /// </summary>
        private List<BulletinBox> postList = new List<BulletinBox>();

        #endregion

        #region Unity Callbacks

        // Use this for initialization
        protected override void Start()
        {
            base.Start();
            BulletinModule.updateCallback += BoardUpdate;
            ShowPosts();
        }

        protected override void OnDestroy()
        {
            BulletinModule.updateCallback -= BoardUpdate;
            base.OnDestroy();
        }

        #endregion

        #region Internals

        private void ShowPosts()
        {
            // Destroying the old boxes first keeps a refresh from showing posts twice.
            foreach (var post in postList)
            {
                Destroy(post.gameObject);
            }
            postList.Clear();

            foreach (var post in BulletinModule.Posts)
            {
                //if the post type is for the right type  
                if (post.postType == PostTypes.Board && categories.Contains(post.category))
                {
                    ShowPostItem(post);
                }
            }
        }

        void ShowPostItem(BulletinPost post)
        {
            var location = string.Format("{0}/{1}", resourceLocation, post.prefabName);
            Debug.LogFormat("Loading resource from location [{0}]", location);
            // Resources.Load returns null for a missing path, so the post is skipped with a log
            // entry.
            var resource = Resources.Load(location);
            if (resource == null)
            {
                Debug.Log("Resourse not found at " + location);
                return;
            }
            var go = (GameObject)Instantiate(resource);
            if (go == null)
            {
                GA.Trace.Instance.Log(GA.traceType.kError, "Error", string.Format("BulletinPanel: Unabled to find prefab resource[{0}]", location));
                return;
            }
            var bulletinBox = go.GetComponent<BulletinBox>();

            // A prefab without a BulletinBox is not shown: its instance is destroyed again.
            if (bulletinBox == null)
            {
                Destroy(go);
                return;
            }
            
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // afterwards.
            go.transform.SetParent(content.transform);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            // Init runs after parenting and activation; it fills the box's display items.
            bulletinBox.Init(post);
            postList.Add(bulletinBox);
        }

        // board update callback, refreshes the post list
        void BoardUpdate()
        {
            Debug.LogFormat("Boardupdate callback executed");
            ShowPosts();
        }

        #endregion
    }
}
