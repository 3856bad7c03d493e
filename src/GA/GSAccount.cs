using System;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GA
{
    /// <summary>
    /// The signed-in player, from the server's authentication reply.
    /// </summary>
    public static class GSAccount
    {
        private static string userId;
        private static string displayName;

        public static string GetUserID()
        {
            return userId;
        }

        public static string GetDisplayName()
        {
            return displayName;
        }

        public static void SetAuthentication(AuthenticationResponse response)
        {
            userId = response.UserId;
            displayName = response.DisplayName;
        }

        /// <summary>
        /// Connects a Facebook access token to the account and calls back whether it worked.
        /// </summary>
        public static void LoginFacebook(string accessToken, Action<bool> callback)
        {
            new FacebookConnectRequest().SetAccessToken(accessToken).Send(response =>
            {
                if (!response.HasErrors)
                {
                    SetAuthentication(response);
                }
                if (callback != null) callback(!response.HasErrors);
            });
        }
    }
}
