/*
 * Holds the message id and channel name of one chat message, and sends them to the backend as a
 * chat report.
 */
using System;
using GameSparks.Api.Requests;

namespace GA
{
    /// <summary>
    /// A reference to one chat message.
    /// </summary>
    [Serializable]
    public class ChatEntry
    {
        public string messageId;
        public string channelName;

        public void ReportChatMessage()
        {
            new LogEventRequest_ChatReportUser().Set_message_id(messageId).Set_channel_name(channelName).Send(null);
        }
    }
}
