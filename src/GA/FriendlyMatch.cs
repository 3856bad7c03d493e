using GameSparks.Api.Requests;

namespace GA
{
    /// <summary>
    /// Matches between friends: invitations go out through the backend.
    /// </summary>
    public class FriendlyMatch : MonoBase
    {
        public void SendFriendlyMatchInvitation(string[] friendIds)
        {
            foreach (string friendId in friendIds)
            {
                new LogEventRequest_send_match_invitation_request()
                    .Set_invitee_id(friendId)
                    .Set_player_id(PlayerCloud.GetPlayerID())
                    .Set_player_name(GSAccount.GetDisplayName())
                    .Send(null);
            }
        }
    }
}
