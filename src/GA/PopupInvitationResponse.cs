/*
 * Shows the reply to a match invitation. The open payload is taken as a
 * MatchInvitationResponsePacket, and Initialize picks a localized message from its response_type;
 * the busy and timed-out replies also post a friend_battle notification.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GA
{
    public class PopupInvitationResponse : MonoBehaviour
    {
        /// <summary>
        /// Localization keys for the three replies this popup words.
        /// </summary>
        public struct I2LocKey
        {
            public const string busy = "friends/friend_answer_busy";
            public const string rejected = "friends/friend_answer_declined";
            public const string timedout = "friends/friend_timed_out";
        }

        [SerializeField]
        private GA.UI.PopupObserver popupObserver;

        [SerializeField]
        private Button closeButton;

        [SerializeField]
        private Text text;


        private MatchInvitationResponsePacket data;

        private void Start()
        {
            popupObserver.onOpenEvent = OnPopupOpen;
        }

        private void OnPopupOpen(object obj)
        {
            // A payload of any other type becomes null here.
            data = obj as MatchInvitationResponsePacket;
            Initialize();
        }

        protected void Initialize()
        {
            string message = string.Empty;

            // Other response types, such as kAccept, match no branch and leave the text empty.
            if (data.response_type == InvitationResponseType.kReject)
            {
                message = I2.Loc.ScriptLocalization.Get(I2LocKey.rejected);
            }
            else if (data.response_type == InvitationResponseType.kBusy)
            {
                message = I2.Loc.ScriptLocalization.Get(I2LocKey.busy);
                Notification.Post("friend_battle", "busy");
            }
            else if (data.response_type == InvitationResponseType.kTimedOut)
            {
                Notification.Post("friend_battle", "timed-out");
                message = I2.Loc.ScriptLocalization.Get(I2LocKey.timedout);
            }

            text.text = message;
        }
    }
}
