// Stand-in for the GameSparks client's request and response classes that the game calls.
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest() : base("LogEventRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new LogEventResponse(response); }
        public LogEventRequest SetEventKey(string eventKey) { request.AddString("eventKey", eventKey); return this; }
        public LogEventRequest SetEventAttribute(string key, string value) { request.AddString(key, value); return this; }
    }

    public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
    {
        public LeaderboardDataRequest() : base("LeaderboardDataRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new LeaderboardDataResponse(response); }
        public LeaderboardDataRequest SetEntryCount(long entryCount) { request.AddNumber("entryCount", entryCount); return this; }
        public LeaderboardDataRequest SetChallengeInstanceId(string id) { request.AddString("challengeInstanceId", id); return this; }
    }

    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
    {
        public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }
        public DeviceAuthenticationRequest SetDeviceId(string deviceId) { request.AddString("deviceId", deviceId); return this; }
    }
}

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data) { }
    }

    public class LogChallengeEventResponse : GSTypedResponse
    {
        public LogChallengeEventResponse(GSData data) : base(data) { }
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data) { }
        public string UserId { get { return response.GetString("userId"); } }
        public string DisplayName { get { return response.GetString("displayName"); } }
    }

    public class LeaderboardDataResponse : GSTypedResponse
    {
        public LeaderboardDataResponse(GSData data) : base(data) { }

        /// <summary>Null when the reply holds no rows.</summary>
        public GSEnumerable<_LeaderboardData> Data
        {
            get { return response.ContainsKey("data") ? new GSEnumerable<_LeaderboardData>(response.GetObjectList("data"), d => new _LeaderboardData(d)) : null; }
        }

        public class _LeaderboardData : GSTypedResponse
        {
            public _LeaderboardData(GSData data) : base(data) { }
            public string UserId { get { return response.GetString("userId"); } }
            public string UserName { get { return response.GetString("userName"); } }
            public long? Rank { get { return response.GetLong("rank"); } }
        }
    }

    /// <summary>
    /// Unlike the GameSparks class, which has typed members for the leaderboard rows around the
    /// player, this stub has no members of its own, so its reply can be read only through base
    /// members such as JSONData.
    /// </summary>
    public class AroundMeLeaderboardResponse : GSTypedResponse
    {
        public AroundMeLeaderboardResponse(GSData data) : base(data) { }
    }
}

namespace GameSparks.Api.Requests
{
    public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
    {
        public FacebookConnectRequest() : base("FacebookConnectRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }
        public FacebookConnectRequest SetAccessToken(string accessToken) { request.AddString("accessToken", accessToken); return this; }
    }
}

namespace GameSparks.Api.Requests
{
    public class SocialDisconnectRequest : GSTypedRequest<SocialDisconnectRequest, SocialDisconnectResponse>
    {
        public SocialDisconnectRequest() : base("SocialDisconnectRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new SocialDisconnectResponse(response); }
        public SocialDisconnectRequest SetSystemId(string systemId) { request.AddString("systemId", systemId); return this; }
    }

    public class GetPropertyRequest : GSTypedRequest<GetPropertyRequest, GetPropertyResponse>
    {
        public GetPropertyRequest() : base("GetPropertyRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new GetPropertyResponse(response); }
        public GetPropertyRequest SetPropertyShortCode(string shortCode) { request.AddString("propertyShortCode", shortCode); return this; }
    }
}

namespace GameSparks.Api.Responses
{
    public class SocialDisconnectResponse : GSTypedResponse
    {
        public SocialDisconnectResponse(GSData data) : base(data) { }
    }

    public class GetPropertyResponse : GSTypedResponse
    {
        public GetPropertyResponse(GSData data) : base(data) { }
        public GSData Property { get { return response.GetGSData("property"); } }
    }
}

namespace GameSparks.Api.Requests
{
    public class AnalyticsRequest : GSTypedRequest<AnalyticsRequest, AnalyticsResponse>
    {
        public AnalyticsRequest() : base("AnalyticsRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AnalyticsResponse(response); }
        public AnalyticsRequest SetKey(string key) { request.AddString("key", key); return this; }
        public AnalyticsRequest SetData(GSData data) { request.AddObject("data", data); return this; }
    }
}

namespace GameSparks.Api.Responses
{
    public class AnalyticsResponse : GSTypedResponse
    {
        public AnalyticsResponse(GSData data) : base(data) { }
    }
}
