using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Facebook.Unity;
using GA;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Analytics;
using Prirofen.Social;

namespace Prirofen.Social.Platform
{
	public class FacebookHelper : VPlatformHelper
	{
        public override string WebURL { get {return "facebook.com"; } }
        public override string AvatarURL { get {return "http://graph.facebook.com/{0}/picture"; } }

		/// <summary>
		/// Use FacebookHelper as the default platform helper
		/// </summary>
		public bool isDefaultHelper = true;

		protected override void Awake()
		{
			base.Awake();
			if (!FB.IsInitialized)
			{
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity);
			}
			else
			{
				// Already initialized, signal an app activation App Event
				FB.ActivateApp();
			}
		}

		protected override void Start()
		{
			base.Start();
			FindObjectOfType<SocialManager>().AddSocialHelper("facebook", this, isDefaultHelper);
		}

		/// <summary>
		/// Returns FB connected state
		/// </summary>
		/// <returns></returns>
		public override bool IsConnected()
		{
			return FB.IsLoggedIn;
		}

		private void InitCallback()
		{
			if (FB.IsInitialized)
			{
				// Signal an app activation App Event
				FB.ActivateApp();
			}
			else
			{
				Debug.Log("Failed to initialize Facebook SDK");
			}
		}

		private void OnHideUnity(bool isGameShown)
		{

		}

		/// <summary>
		/// Login into FB
		/// </summary>
		/// <param name="callback"></param>
		public override void Login(Action<bool> callback = null)
		{
            List<string> perms = new List<string>() { "public_profile", "email", "user_friends" };
			FB.LogInWithReadPermissions(perms, delegate (ILoginResult result)
			{
				// Connecting GSSocials FB
				if (FB.IsLoggedIn)
				{
					// AccessToken class will have session details
					string aToken = AccessToken.CurrentAccessToken.TokenString;
                    PlayerPrefs.SetString("gs_account_type", "fbaccount");
                    GSAccount.LoginFacebook(aToken, delegate (bool connected) {
                        if (!connected)
                        {
                            PlayerPrefs.SetString("gs_account_type", "deviceaccount");
                            if (callback != null) callback(false);
                        }
                        else if (callback != null) callback(true);
                    });


                    new LogEventRequest_social_confirmlogin().SetDurable(true).Send(response =>
                    {
                          
                    });

				}
				else
				{
					Debug.Log("FB login fail");
					if (callback != null) callback(false);
				}

			});
		}

		/// <summary>
		/// Logout of FB
		/// </summary>
		/// <param name="callback"></param>
		public override void Logout(Action<bool> callback = null)
		{
			Debug.Log("FB logging out");

			new SocialDisconnectRequest().SetDurable(true).SetSystemId("FB").Send((resp) => {
                PlayerPrefs.SetString("gs_account_type", "deviceaccount");
                //launch settings notification to reload
                Notification.Post("UPDATE_FACEBOOK", new object[] { });

                if (resp.HasErrors)
                {
					FB.LogOut();
					if (callback != null) callback(true);
				} else {
					Debug.Log("GS Social log out");
					FB.LogOut();
					if (callback != null) callback(true);

				}
			});
		}

        public void GetFaceBookFriends() {
            Debug.Log("Facebook: Getting FB friends");
            FB.API("/me/friends", HttpMethod.GET, delegate (IGraphResult response)
            {
                Debug.Log("Facebook: 2 GetFaceBookFriends raw result " + response.RawResult);
                Debug.Log("Result list count " + (response.ResultDictionary != null ? response.ResultDictionary.Count : 0));
                if (response.ResultDictionary != null)
                {
                    foreach (KeyValuePair<string, object> kp in response.ResultDictionary)
                    {
                        Debug.Log("Facebook: Your friend " + JsonUtility.ToJson(kp));
                    }
                }
                else {
                    Debug.Log("Facebook: Result dictionary is null ");
                }
            }, null);
            Debug.Log("Facebook: waiting for callbacks with facebook");
        }

        public override string GetMySocialId()
		{
			return string.Empty; 
		}

		private IEnumerator TakeScreenshot()
		{
			yield return new WaitForEndOfFrame();

			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
			// Read screen contents into the texture
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			tex.Apply();
			byte[] screenshot = tex.EncodeToPNG();

			var wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");
        }

		public override void InviteFriendsToApp(Action<List<string>> callback = null)
		{
			string url = MonoSingleton<ApiKeyLibrary>.Get.GetKey("updateurl_and");
#if UNITY_IOS
			url = MonoSingleton<ApiKeyLibrary>.Get.GetKey("updateurl_ios");
#endif

            FB.AppRequest(LanguageTools.Translate("Come play Beast Brawlers with me!",true,false,true), null, null, null, null, null, "Beast Brawlers", delegate (IAppRequestResult result)
			{
				Debug.Log (result.RawResult);

				string[] userIds = result.To.ToCommaSeparateList().Split(',');
				
				for(int i = 0; i < userIds.Length; i++)
				{
					Debug.Log ("Invited " + userIds [i]);
				}
				if (result.Cancelled == false)
				{
					if (callback != null) callback(new List<string>(userIds));
				}

			});
		}

        public override void Share()
        {
            Debug.Log("FB.ShareLink");
            new GetPropertyRequest().SetPropertyShortCode("shareText").Send(response => {
                try
                {
                    string link = response.Property.GetString("link");
                    string title = response.Property.GetString("title");
                    string body = response.Property.GetString("body");
                    FB.ShareLink(
                        new System.Uri(link),
                        title,
                        body);
                  
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            });
        }

		public override void GetPublicName(string socialId, Action<string> callback)
		{
            FB.API(string.Format("/{0}/name", socialId), HttpMethod.GET, delegate (IGraphResult response)
			{
				callback(response.RawResult);
			});
		}


        public override string Platform()
		{
			return "facebook";
		}
	}
}
