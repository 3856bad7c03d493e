/*
 * Renders an image display item from its content string by trying three sources in order. First a
 * download when the content contains http, then an icon id through IconImage and
 * IconResourceContainer, then a sprite under resourceLocation in Resources. Each try reports
 * success as a bool, and SetItem stops at the first success.
 */
#region

using GA;
using UnityEngine.UI;
using Prirofen.Gamesparks.Modules.Bulletin;
using Prirofen.Tools.NetAssetManager;
using UnityEngine;

#endregion

namespace Prirofen.Social.Bulletin
{
    [RequireComponent(typeof(Image), typeof(IconImage))]
    public class BulletinImage : BulletinDisplayItem
    {
        #region Members

        public string resourceLocation;

        private Image myImage;
        public IconImage iconImage;

        #endregion

        // Use this for initialization
        private void Start()
        {
            myImage = GetComponent<Image>();
        }

        private void Awake()
        {
            myImage = GetComponent<Image>();
        }

        #region Public Interface

        // interface to set the image data from the derived class
        public override void SetItem(DisplayItem item)
        {
            // Visibility follows the item's enabled flag; the image is set even when it is
            // disabled.
            gameObject.SetActive(item.enabled);

            // The raw image step always returns true, so it ends the chain.
            if (!SetURLImage(item) && !SetIconImage(item) && !SetRawImage(item))
            {
                Debug.LogError("BulletinImage: Unable to set image " + item.content);
            }
        }

        #endregion

        #region Internals

        private bool SetIconImage(DisplayItem item)
        {
            if (item == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(item.content))
            {
                return false;
            }

            if (iconImage == null)
            {
                iconImage = GetComponent<IconImage>();
            }
            // IconImage receives the id before the container lookup, even when the id is not found
            // and false is returned.
            iconImage.Init(item.content, false);
            var ri = IconResourceContainer.Get.GetItem(item.content);

            if (ri != null)
            {
                return true;
            }
            return false;
        }

        private bool SetURLImage(DisplayItem item)
        {
            // Any content containing http anywhere in the string is treated as a URL.
            if (item.content.Contains("http"))
            {
                // The object is made active for the request, then set back to the item's enabled
                // state.
                if (gameObject.activeSelf == false)
                {
                    gameObject.SetActive(true);
                }
                NetAssetManager.Get.GetDataItem(item.content, RetrievedImage);
                gameObject.SetActive(item.enabled);
                return true;
            }
            return false;
        }

        private void RetrievedImage(DataItem item)
        {
            // NetAssetManager calls this with the downloaded item, which sets its sprite on this
            // Image.
            item.SetImageSprite(myImage);
        }

        private bool SetRawImage(DisplayItem item)
        {
            // For example, resourceLocation "UI/Bulletin" and content "news" load the Sprite at
            // "UI/Bulletin/news"; a missing sprite leaves the current one in place.
            var imageLocation = string.Format("{0}/{1}", resourceLocation, item.content);
            var resourceImage = Resources.Load<Sprite>(imageLocation);

            if (myImage == null)
            {
                myImage = GetComponent<Image>();
            }

            if (resourceImage != null)
            {
                myImage.sprite = resourceImage;
            }

            return true;
        }

        #endregion
    }
}
