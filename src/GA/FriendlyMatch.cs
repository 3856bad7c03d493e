using GameSparks.Api.Requests;
using GA.UI;
using UnityEngine;

namespace GA
{
    /// <summary>
    /// Matches between friends: invitations go out through the backend, and those that come in
    /// are shown on the registered invitation pop-up.
    /// </summary>
    public class FriendlyMatch : MonoBase
    {
        public const string EVENT_INVITATION = "MATCH_INVITATION";
        public const string EVENT_INVITATION_RESPONSE = "MATCH_INVITATION_RESPONSE";

        private PopupMatchInvitation invitationUI;

        protected override void Start()
        {
            base.Start();
            AddListener(EVENT_INVITATION, OnInvitation);
            AddListener(EVENT_INVITATION_RESPONSE, OnInvitationResponse);
        }

        public void SetUI(PopupMatchInvitation popup)
        {
            invitationUI = popup;
        }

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

        /// <summary>
        /// The player answered the invitation, or it timed out: the pop-up closes, and an accepted
        /// match is a friends battle.
        /// </summary>
        public void OnUIButtonClicked(InvitationResponseType type)
        {
            if (type == InvitationResponseType.kAccept)
            {
                PhotonMatchmaking.Instance.currentBattleType = BattleData.Friends;
            }
            invitationUI.doozyElement.Hide();
        }

        private void OnInvitation(EventInfo info)
        {
            MatchInvitationRequestPacket packet = JsonUtility.FromJson<MatchInvitationRequestPacket>(info.Get<string>(0));
            if (invitationUI.IsOpen)
            {
                invitationUI.RefreshData(packet);
                return;
            }
            invitationUI.doozyElement.Show();
            invitationUI.SetRequestData(packet);
        }

        /// <summary>
        /// A friend who did not accept is told about in a pop-up.
        /// </summary>
        private void OnInvitationResponse(EventInfo info)
        {
            MatchInvitationResponsePacket packet = JsonUtility.FromJson<MatchInvitationResponsePacket>(info.Get<string>(0));
            if (packet.response_type != InvitationResponseType.kAccept)
            {
                DoozyHelper.Get.ShowModalWindow("PopupInvitationResponse", packet);
            }
        }
    }
}
