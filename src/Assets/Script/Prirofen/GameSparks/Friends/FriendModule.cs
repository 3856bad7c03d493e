/*
 * Sends friend actions to the GameSparks backend as log events, each with an event key and one
 * string attribute, and attaches handlers for challenge messages. Every method is static and keeps
 * no state. The requests are sent without waiting, and their responses are not passed back to the
 * caller.
 */
namespace Assets.Script.Prirofen.GameSparks.Friends
{
    using global::GameSparks.Api.Messages;
    using global::GameSparks.Api.Responses;
    using global::GameSparks.Api.Requests;
    using global::GameSparks.Core;
    using global::Prirofen.Core;

    public class FriendModule : MonoBase
    {
        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Each call adds ChallengeIssued to the static listener again, so two calls make it run
        /// twice for each message. The declined and withdrawn handlers are attached only while
        /// their listener is still null, so a later call neither replaces them nor adds to them.
        /// </summary>
        public static void FriendRequestListeners(System.Action<ChallengeIssuedMessage> ChallengeIssued, System.Action<ChallengeDeclinedMessage> ChallengeDeclined, System.Action<ChallengeWithdrawnMessage> ChallengeWithdrawn)
        {
            ChallengeIssuedMessage.Listener += ChallengeIssued;
            if (ChallengeDeclinedMessage.Listener == null)
            {
                ChallengeDeclinedMessage.Listener += ChallengeDeclined;
            }
            if (ChallengeWithdrawnMessage.Listener == null)
            {
                ChallengeWithdrawnMessage.Listener += ChallengeWithdrawn;
            }
        }

        public static void forceFriends(string friendId)
        {
            new LogEventRequest().SetEventKey("forceFriends").SetEventAttribute("friendId", friendId).Send((response) =>
            {
                if (!response.HasErrors)
                {
                }
            });
        }

        /// <summary>
        /// The target player goes in the potentialFriendId attribute. Accepting and declining below
        /// take the id of the friend request itself, not the id of a player.
        /// </summary>
        public static void sendFriendRequest(string friendId)
        {
            new LogEventRequest().SetEventKey("friendRequest").SetEventAttribute("potentialFriendId", friendId).Send((response) => 
            {
                if (!response.HasErrors)
                {
                }
            });
        }

        // ACCEPT OR DECLINE FRIEND REQUESTS
        public static void sendAcceptFriendRequest(string friendRequestId)
        {
            new LogEventRequest().SetEventKey("acceptFriendRequest").SetEventAttribute("friendRequestId", friendRequestId).Send((response) =>
            {
                if (!response.HasErrors)
                {
                }
            });
        }

        public static void sendDeclineFriendRequest(string friendRequestId)
        {
            new LogEventRequest().SetEventKey("declineFriendRequest").SetEventAttribute("friendRequestId", friendRequestId).Send((response) =>
            {
                if (!response.HasErrors)
                {
                }
            });
        }

        // REMOVE FRIENDS

        public static void sendRemoveFriend(string playerIdToRemove)
        {
            // The removeFriendRequest key is sent with a player id (playerIdToRemove), not a
            // request id.
            new LogEventRequest().SetEventKey("removeFriendRequest").SetEventAttribute("playerIdToRemove", playerIdToRemove).Send((response) =>
            {
                if (!response.HasErrors)
                {
                }
            });
        }
    }
}
