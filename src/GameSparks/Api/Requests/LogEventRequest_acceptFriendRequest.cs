/*
 * Builds a LogEventRequest with its eventKey fixed to acceptFriendRequest at construction;
 * Set_friendRequestId adds the id and returns the same object, and BuildResponse wraps the reply
 * in a LogEventResponse.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_acceptFriendRequest : GSTypedRequest<LogEventRequest_acceptFriendRequest, LogEventResponse>
	{
		public LogEventRequest_acceptFriendRequest() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "acceptFriendRequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_acceptFriendRequest Set_friendRequestId( string value )
		{
			request.AddString("friendRequestId", value);
			return this;
		}
	}
}
