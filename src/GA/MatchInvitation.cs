using System;
using GameSparks.Api.Requests;

namespace GA
{
    public enum InvitationResponseType
    {
        kAccept,
        kReject,
        kBusy,
        kTimedOut,
    }

    /// <summary>
    /// An invitation to a friendly match, as the server pushes it to the friend.
    /// </summary>
    [Serializable]
    public class MatchInvitationRequestPacket
    {
        public string player_id;
        public string player_name;
        public string room_id;
    }

    /// <summary>
    /// A friend's answer to an invitation.
    /// </summary>
    [Serializable]
    public class MatchInvitationResponsePacket
    {
        public InvitationResponseType response_type;
        public string player_id;
        public string player_name;
        public string host_id;
        public string room_id;
    }

    /// <summary>
    /// Sends the answers to friendly match invitations.
    /// </summary>
    public class MatchInvitation : MonoBase
    {
        public void SendInvitationResponse(MatchInvitationResponsePacket packet)
        {
            new LogEventRequest_send_match_invitation_response()
                .Set_response_type((long)packet.response_type)
                .Set_player_id(packet.player_id)
                .Set_player_name(packet.player_name)
                .Set_host_id(packet.host_id)
                .Set_room_id(packet.room_id)
                .Send(null);
        }
    }
}
