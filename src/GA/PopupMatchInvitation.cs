/*
 * Shows an incoming friendly match invitation and reports the answer. Awake finds the scene's
 * MatchInvitation and FriendlyMatch, and Start registers this popup with FriendlyMatch and
 * subscribes its OnUIButtonClicked to OnButtonClicked. SetRequestData or RefreshData stores the
 * request, writes the localized message and restarts a 30 second timer. The accept and reject
 * buttons send a response packet through MatchInvitation and then raise OnButtonClicked, while the
 * timer raises it without sending anything. OnOpen and OnClose track IsOpen, and closing cancels
 * the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;
using GA.UI;

namespace GA
{
    public class PopupMatchInvitation : MonoBehaviour
    {
        [SerializeField]
        private Button acceptButton;

        [SerializeField]
        private Button rejectButton;

        [SerializeField]
        private Text message;
        
        public UIElement doozyElement;

        private MatchInvitation matchInvitation;

        private FriendlyMatch friendlyMatch;

        private MatchInvitationRequestPacket requestData;

        /// <summary>
        /// Raised with kAccept after accepting, and with kBusy both after the reject button and
        /// when the 30 second timer runs out.
        /// </summary>
        public System.Action<InvitationResponseType> OnButtonClicked;

        public bool IsOpen
        {
            get;
            private set;
        }

        private void Awake()
        {
            doozyElement = GetComponent<UIElement>();
            matchInvitation = FindObjectOfType<MatchInvitation>();
            friendlyMatch = FindObjectOfType<FriendlyMatch>();
        }

        private void Start()
        {
            friendlyMatch.SetUI(this);
            OnButtonClicked += friendlyMatch.OnUIButtonClicked;
        }

        /// <summary>
        /// Every call restarts the 30 second auto reply.
        /// </summary>
        public void SetRequestData(MatchInvitationRequestPacket req)
        {
            requestData = req;
            buildText(req);

            // Cancelling before scheduling makes a refreshed request restart the 30 seconds
            // instead of adding a second pending reply.
            CancelInvoke("RejectRequest");
            Invoke("RejectRequest", 30);
        }

        public void RefreshData(MatchInvitationRequestPacket req)
        {
            SetRequestData(req);
        }

        private void buildText(MatchInvitationRequestPacket packet)
        {
            Debug.Log("PopupMatchInvitation::buildText");

            string txt = string.Format(I2.Loc.ScriptLocalization.Get("friends/invitation"), packet.player_name);
            message.text = txt;
        }

        public void OnOpen()
        {
            IsOpen = true;
        }

        public void OnClose()
        {
            IsOpen = false;

            if(IsInvoking("RejectRequest")) 
            {
                CancelInvoke("RejectRequest");
            }
        }

        public void OnAcceptButtonClicked()
        {
            MatchInvitationResponsePacket response = new MatchInvitationResponsePacket();
            response.response_type = InvitationResponseType.kAccept;
            response.player_id = PlayerCloud.GetPlayerID();
            response.player_name = GSAccount.GetDisplayName();
            // requestData must have been set by SetRequestData first; the reply names the inviter
            // as host_id and the room from the request.
            response.host_id = requestData.player_id;
            response.room_id = requestData.room_id;

            matchInvitation.SendInvitationResponse(response);
            Notification.Post("friend_battle", "accepted");
            AcceptRequest();
        }

        public void OnRejectButtonClicked()
        {
            MatchInvitationResponsePacket response = new MatchInvitationResponsePacket();
            response.response_type = InvitationResponseType.kReject;
            response.player_id = PlayerCloud.GetPlayerID();
            response.player_name = GSAccount.GetDisplayName();
            response.host_id = requestData.player_id;
            response.room_id = requestData.room_id;

            matchInvitation.SendInvitationResponse(response);
            Notification.Post("friend_battle", "reject");
            RejectRequest();
        }

        private void AcceptRequest()
        {
            if (OnButtonClicked != null)
            {
                OnButtonClicked(InvitationResponseType.kAccept);
            }
        }

        /// <summary>
        /// Reports kBusy to listeners, also when the reject button calls it after sending a kReject
        /// packet.
        /// </summary>
        private void RejectRequest()
        {
            if (OnButtonClicked != null)
            {
                OnButtonClicked(InvitationResponseType.kBusy);
            }
        }
    }
}
