#region

using I2.Loc;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prirofen.Gamesparks.Modules.Bulletin;

#endregion

namespace Prirofen.Social.Bulletin
{
    [RequireComponent(typeof(Text))]
    public class BulletinText : BulletinDisplayItem
    {
        #region Members

        private Text myText;

        #endregion

        // Use this for initialization
        void Start()
        {
            myText = GetComponent<Text>();
        }

        void Awake()
        {
            myText = GetComponent<Text>();
        }

        #region Public Interface

        // interface to set the cell's data from the derived class
        public override void SetItem(DisplayItem item)
        {
            try
            { 
                // The content is wrapped as the value of a content field. For example,
                // {"en":"Hi","de":"Hallo"} parses to a dictionary, while plain text such as Hello
                // makes invalid JSON, throws and goes to the catch.
                var _contentModel = JsonMapper.ToObject<ContentModel>(string.Format("{{ \"content\":{0} }}", item.content));
                // Empty or null content leaves the text unchanged.
                if (_contentModel.content != null && _contentModel.content.Count > 0)
                {
                    SetLanguageTranslate(_contentModel);
                }
            }
            catch (Exception)
            {
                // Awake normally sets myText; this check covers a call made before it.
                if (myText == null)
                {
                    myText = GetComponent<Text>();
                }
                myText.text = LanguageTools.Translate(item.content, true, false, false);
            }
        }

        #endregion

        #region Internals

        private void SetLanguageTranslate(ContentModel content)
        {
            if (content.content.ContainsKey("locKey"))
            {
                myText.text = LanguageTools.Translate(content.content["locKey"], true, false, false);
            }
            else
            {
                var lang = LocalizationManager.CurrentLanguageCode;

                if (content.content.ContainsKey(lang))
                {
                    myText.text = LanguageTools.Translate(content.content[lang], true, false, false);
                }
                else
                {
                    // If en is also missing, this lookup throws and SetItem's catch translates the
                    // raw content instead.
                    myText.text = LanguageTools.Translate(content.content["en"], true, false, false);
                }
            }
        }

        #endregion

        [Serializable]
        private class ContentModel
        {
            /// <summary>
            /// LitJson fills this from the wrapped object's content field.
            /// </summary>
            public Dictionary<string, string> content { get; set; }
        }
    }
}
