/*
 * Base class for social platform helpers. Every member is virtual, and each default only logs that
 * the helper did not fill it in, then returns false, null or an empty string. SocialManager stores
 * helpers by platform and calls them through this type, so a subclass overrides the members its
 * platform supports.
 */
using System.Collections.Generic;
using GameSparks.Api.Responses;
using UnityEngine;

namespace Prirofen.Social
{
    public class VPlatformHelper : MonoBase
    {
        public virtual string WebURL { get { Debug.Log("ISocialHelper: AvatarURL not defined"); return string.Empty; } }

        public virtual string AvatarURL { get { Debug.Log("ISocialHelper: AvatarURL not defined"); return string.Empty; } }

        public virtual bool IsConnected()
        {
            Debug.Log("SocialHelper: IsConnected is not filled out by helper");
            return false;
        }

        /// <summary>
        /// The default never calls the callback, so a caller waiting on it gets no result.
        /// </summary>
        public virtual void Login(System.Action<bool> callback = null)
        {
            Debug.Log("SocialHelper: Login is not filled out by helper");

        }

        public virtual void Logout(System.Action<bool> callback = null)
        {
            Debug.Log("SocialHelper: Logout is not filled out by helper");
        }

        public virtual List<object> GetFriendsList()
        {
            Debug.Log("SocialHelper: GetFriendsList is not filled out by helper");
            // Unlike the other defaults, this one returns null rather than an empty value.
            return null;
        }

        public virtual void InviteFriendsToApp(System.Action<List<string>> callback = null)
        {
            Debug.Log("SocialHelper: Invite  is not filled out by helper");
        }

        public virtual void Share()
        {
            Debug.Log("SocialHelper: Share is not filled out by helper");
        }

        /// <summary>
        /// The callback is not called by the default, so a name requested through it, as in
        /// SocialManager's AddFriend, stays unset.
        /// </summary>
        public virtual void GetPublicName(string socialId, System.Action<string> callback)
        {
            Debug.Log("SocialHelper: GetPublic is not filled out by helper");
        }

        public virtual string GetMySocialId()
        {
            Debug.Log("SocialHelper: GetMySocialID is not filled out by helper");
            return string.Empty;
        }

        public virtual string Platform()
        {
            Debug.Log("SocialHelper: Platform is not filled out by helper");
            return string.Empty;
        }

    } 
}
