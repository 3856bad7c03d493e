/*
 * Builds typed requests for game server calls and typed views of their replies. Each request class
 * passes a request type to its base constructor and presets one identifying value: eventKey for
 * custom events, leaderboardShortCode for leaderboard reads. Fluent setters then add attributes
 * under fixed keys and return the same instance, so calls chain. BuildResponse wraps the raw reply
 * in the matching response type. The response classes at the end read the data, first and last
 * lists and wrap each element in an entry type that adds the SUM-entry value.
 */
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
		/// <summary>
		/// Challenge-scoped event request whose eventKey is fixed in the constructor. For example,
		/// new
		/// LogChallengeEventRequest_send_match_invitation_response().SetChallengeInstanceId(id).Set_response_type(1).Set_room_id(r)
		/// leaves eventKey, challengeInstanceId, response_type = 1 and room_id in the request data.
		/// </summary>
		public class LogChallengeEventRequest_send_match_invitation_response : GSTypedRequest<LogChallengeEventRequest_send_match_invitation_response, LogChallengeEventResponse>{
		/// <summary>
		/// The base argument picks the request type and eventKey picks the event within it; that
		/// type must agree with the response type built in BuildResponse.
		/// </summary>
		public LogChallengeEventRequest_send_match_invitation_response() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "send_match_invitation_response");
		}
		
		/// <summary>
		/// Overridden so the base class hands back a LogChallengeEventResponse rather than an
		/// untyped object; every LogChallengeEventRequest class here pairs with that response type.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			// The cast only gives the response constructor the GSData type it takes; the
			// leaderboard classes further down pass the GSObject without one.
			return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// This setter is what ties the event to one challenge instance; the id is stored as given,
		/// with no check in this method.
		/// </summary>
		public LogChallengeEventRequest_send_match_invitation_response SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// AddNumber stores response_type as a numeric value, not text; 0 is still added, since
		/// nothing here skips any value.
		/// </summary>
		public LogChallengeEventRequest_send_match_invitation_response Set_response_type( long value )
	    {
	       request.AddNumber("response_type", value);
	       return this;
	    }
		
		/// <summary>
		/// Each remaining setter adds one string under the key spelled exactly as shown and returns
		/// this, so the setters can be chained in any order after construction.
		/// </summary>
		public LogChallengeEventRequest_send_match_invitation_response Set_player_id( string value )
	    {
	       request.AddString("player_id", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_send_match_invitation_response Set_player_name( string value )
	    {
	       request.AddString("player_name", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_send_match_invitation_response Set_host_id( string value )
	    {
	       request.AddString("host_id", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_send_match_invitation_response Set_room_id( string value )
	    {
	       request.AddString("room_id", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Plain event counterpart: the base type is LogEventRequest, the reply is a
		/// LogEventResponse, and there is no challengeInstanceId setter.
		/// </summary>
		public class LogEventRequest_setPrestige_dev : GSTypedRequest<LogEventRequest_setPrestige_dev, LogEventResponse>{
		public LogEventRequest_setPrestige_dev() : base("LogEventRequest"){
			request.AddString("eventKey", "setPrestige_dev");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			// Wraps the reply as LogEventResponse, matching the LogEventRequest type given to
			// base.
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The prestige value goes in as a number; the setter does no range check, so negative
		/// values are added too.
		/// </summary>
		public LogEventRequest_setPrestige_dev Set_prestige( long value )
	    {
	       request.AddNumber("prestige", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Differs from LogEventRequest_setPrestige_dev only in base type, response type and the
		/// extra SetChallengeInstanceId; the eventKey and prestige key are identical.
		/// </summary>
		public class LogChallengeEventRequest_setPrestige_dev : GSTypedRequest<LogChallengeEventRequest_setPrestige_dev, LogChallengeEventResponse>{
		public LogChallengeEventRequest_setPrestige_dev() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "setPrestige_dev");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_setPrestige_dev SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_setPrestige_dev Set_prestige( long value )
	    {
	       request.AddNumber("prestige", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Example: new LogEventRequest_shortenChestTimer().Set_index(2).Set_chestGroup(g) produces
		/// eventKey "shortenChestTimer", index 2 and chestGroup g.
		/// </summary>
		public class LogEventRequest_shortenChestTimer : GSTypedRequest<LogEventRequest_shortenChestTimer, LogEventResponse>{
		public LogEventRequest_shortenChestTimer() : base("LogEventRequest"){
			request.AddString("eventKey", "shortenChestTimer");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// index is stored as a number and chestGroup as a string, so the two setters use different
		/// Add methods.
		/// </summary>
		public LogEventRequest_shortenChestTimer Set_index( long value )
	    {
	       request.AddNumber("index", value);
	       return this;
	    }
		
		public LogEventRequest_shortenChestTimer Set_chestGroup( string value )
	    {
	       request.AddString("chestGroup", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Challenge twin of the shortenChestTimer event, with the same index and chestGroup keys
		/// plus challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_shortenChestTimer : GSTypedRequest<LogChallengeEventRequest_shortenChestTimer, LogChallengeEventResponse>{
		public LogChallengeEventRequest_shortenChestTimer() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "shortenChestTimer");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_shortenChestTimer SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_shortenChestTimer Set_index( long value )
	    {
	       request.AddNumber("index", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_shortenChestTimer Set_chestGroup( string value )
	    {
	       request.AddString("chestGroup", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// The invite_list attribute is a nested GSData object, not a flat value, which is why this
		/// setter uses AddObject.
		/// </summary>
		public class LogEventRequest_social_appinvite : GSTypedRequest<LogEventRequest_social_appinvite, LogEventResponse>{
		public LogEventRequest_social_appinvite() : base("LogEventRequest"){
			request.AddString("eventKey", "social_appinvite");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Whatever structure the GSData holds is added as one object under invite_list; this class
		/// does not inspect it.
		/// </summary>
		public LogEventRequest_social_appinvite Set_invite_list( GSData value )
	    {
	       request.AddObject("invite_list", value);
	       return this;
	    }
		
		public LogEventRequest_social_appinvite Set_platform( string value )
	    {
	       request.AddString("platform", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Same invite_list and platform attributes as the plain social_appinvite request, sent as
		/// a challenge event.
		/// </summary>
		public class LogChallengeEventRequest_social_appinvite : GSTypedRequest<LogChallengeEventRequest_social_appinvite, LogChallengeEventResponse>{
		public LogChallengeEventRequest_social_appinvite() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "social_appinvite");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_social_appinvite SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_social_appinvite Set_invite_list( GSData value )
	    {
	       request.AddObject("invite_list", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_social_appinvite Set_platform( string value )
	    {
	       request.AddString("platform", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Carries a single string attribute, reward_id, besides the preset eventKey.
		/// </summary>
		public class LogEventRequest_social_claimreward : GSTypedRequest<LogEventRequest_social_claimreward, LogEventResponse>{
		public LogEventRequest_social_claimreward() : base("LogEventRequest"){
			request.AddString("eventKey", "social_claimreward");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_social_claimreward Set_reward_id( string value )
	    {
	       request.AddString("reward_id", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Challenge version of social_claimreward; set challengeInstanceId and reward_id before
		/// use.
		/// </summary>
		public class LogChallengeEventRequest_social_claimreward : GSTypedRequest<LogChallengeEventRequest_social_claimreward, LogChallengeEventResponse>{
		public LogChallengeEventRequest_social_claimreward() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "social_claimreward");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_social_claimreward SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_social_claimreward Set_reward_id( string value )
	    {
	       request.AddString("reward_id", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Has no attribute setters, so the request data holds only what the base sets plus the
		/// eventKey added here.
		/// </summary>
		public class LogEventRequest_social_confirmlogin : GSTypedRequest<LogEventRequest_social_confirmlogin, LogEventResponse>{
		public LogEventRequest_social_confirmlogin() : base("LogEventRequest"){
			request.AddString("eventKey", "social_confirmlogin");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
		/// <summary>
		/// Its only setter is the challenge id, so eventKey and challengeInstanceId are all this
		/// class adds.
		/// </summary>
		public class LogChallengeEventRequest_social_confirmlogin : GSTypedRequest<LogChallengeEventRequest_social_confirmlogin, LogChallengeEventResponse>{
		public LogChallengeEventRequest_social_confirmlogin() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "social_confirmlogin");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_social_confirmlogin SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
		/// <summary>
		/// Like social_confirmlogin, this event carries nothing but its eventKey.
		/// </summary>
		public class LogEventRequest_StatusUpdate : GSTypedRequest<LogEventRequest_StatusUpdate, LogEventResponse>{
		public LogEventRequest_StatusUpdate() : base("LogEventRequest"){
			request.AddString("eventKey", "StatusUpdate");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
		/// <summary>
		/// Challenge form of StatusUpdate; apart from the event key it adds only
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_StatusUpdate : GSTypedRequest<LogChallengeEventRequest_StatusUpdate, LogChallengeEventResponse>{
		public LogChallengeEventRequest_StatusUpdate() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "StatusUpdate");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_StatusUpdate SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
		/// <summary>
		/// Sends one string under log; its length and content are passed through unchanged by this
		/// setter.
		/// </summary>
		public class LogEventRequest_traceLog : GSTypedRequest<LogEventRequest_traceLog, LogEventResponse>{
		public LogEventRequest_traceLog() : base("LogEventRequest"){
			request.AddString("eventKey", "traceLog");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_traceLog Set_log( string value )
	    {
	       request.AddString("log", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Challenge form of traceLog, carrying the same log string plus challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_traceLog : GSTypedRequest<LogChallengeEventRequest_traceLog, LogChallengeEventResponse>{
		public LogChallengeEventRequest_traceLog() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "traceLog");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_traceLog SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_traceLog Set_log( string value )
	    {
	       request.AddString("log", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Uses the key chestTier, unlike chestGroup in the shortenChestTimer classes, so the two
		/// event requests need different setters for their string attribute.
		/// </summary>
		public class LogEventRequest_unlockChest : GSTypedRequest<LogEventRequest_unlockChest, LogEventResponse>{
		public LogEventRequest_unlockChest() : base("LogEventRequest"){
			request.AddString("eventKey", "unlockChest");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// index goes in as a number, as in the shortenChestTimer classes.
		/// </summary>
		public LogEventRequest_unlockChest Set_index( long value )
	    {
	       request.AddNumber("index", value);
	       return this;
	    }
		
		public LogEventRequest_unlockChest Set_chestTier( string value )
	    {
	       request.AddString("chestTier", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Challenge twin of unlockChest: index as a number, chestTier as a string, plus
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_unlockChest : GSTypedRequest<LogChallengeEventRequest_unlockChest, LogChallengeEventResponse>{
		public LogChallengeEventRequest_unlockChest() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "unlockChest");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_unlockChest SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_unlockChest Set_index( long value )
	    {
	       request.AddNumber("index", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_unlockChest Set_chestTier( string value )
	    {
	       request.AddString("chestTier", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Two independent string attributes, reg_id and push_id; either setter may be called
		/// alone.
		/// </summary>
		public class LogEventRequest_unregister_pushnotification : GSTypedRequest<LogEventRequest_unregister_pushnotification, LogEventResponse>{
		public LogEventRequest_unregister_pushnotification() : base("LogEventRequest"){
			request.AddString("eventKey", "unregister_pushnotification");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_unregister_pushnotification Set_reg_id( string value )
	    {
	       request.AddString("reg_id", value);
	       return this;
	    }
		
		public LogEventRequest_unregister_pushnotification Set_push_id( string value )
	    {
	       request.AddString("push_id", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Same reg_id and push_id keys as the plain request, sent as a challenge event.
		/// </summary>
		public class LogChallengeEventRequest_unregister_pushnotification : GSTypedRequest<LogChallengeEventRequest_unregister_pushnotification, LogChallengeEventResponse>{
		public LogChallengeEventRequest_unregister_pushnotification() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "unregister_pushnotification");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_unregister_pushnotification SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_unregister_pushnotification Set_reg_id( string value )
	    {
	       request.AddString("reg_id", value);
	       return this;
	    }
		
		public LogChallengeEventRequest_unregister_pushnotification Set_push_id( string value )
	    {
	       request.AddString("push_id", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Carries only its eventKey; no attribute setters exist for it.
		/// </summary>
		public class LogEventRequest_updatePlayerMounts : GSTypedRequest<LogEventRequest_updatePlayerMounts, LogEventResponse>{
		public LogEventRequest_updatePlayerMounts() : base("LogEventRequest"){
			request.AddString("eventKey", "updatePlayerMounts");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
		/// <summary>
		/// Challenge form of updatePlayerMounts; challengeInstanceId is its only setter.
		/// </summary>
		public class LogChallengeEventRequest_updatePlayerMounts : GSTypedRequest<LogChallengeEventRequest_updatePlayerMounts, LogChallengeEventResponse>{
		public LogChallengeEventRequest_updatePlayerMounts() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "updatePlayerMounts");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_updatePlayerMounts SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
		/// <summary>
		/// version is sent as a string, so the value travels as text rather than as a number.
		/// </summary>
		public class LogEventRequest_validateClientVersion : GSTypedRequest<LogEventRequest_validateClientVersion, LogEventResponse>{
		public LogEventRequest_validateClientVersion() : base("LogEventRequest"){
			request.AddString("eventKey", "validateClientVersion");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_validateClientVersion Set_version( string value )
	    {
	       request.AddString("version", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Challenge form of validateClientVersion with the same version key.
		/// </summary>
		public class LogChallengeEventRequest_validateClientVersion : GSTypedRequest<LogChallengeEventRequest_validateClientVersion, LogChallengeEventResponse>{
		public LogChallengeEventRequest_validateClientVersion() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "validateClientVersion");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_validateClientVersion SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_validateClientVersion Set_version( string value )
	    {
	       request.AddString("version", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Single string attribute auth, added as given.
		/// </summary>
		public class LogEventRequest_watch_video_gem_reward_ad : GSTypedRequest<LogEventRequest_watch_video_gem_reward_ad, LogEventResponse>{
		public LogEventRequest_watch_video_gem_reward_ad() : base("LogEventRequest"){
			request.AddString("eventKey", "watch_video_gem_reward_ad");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_watch_video_gem_reward_ad Set_auth( string value )
	    {
	       request.AddString("auth", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Challenge form of the watch_video_gem_reward_ad event, adding challengeInstanceId before
		/// or after auth.
		/// </summary>
		public class LogChallengeEventRequest_watch_video_gem_reward_ad : GSTypedRequest<LogChallengeEventRequest_watch_video_gem_reward_ad, LogChallengeEventResponse>{
		public LogChallengeEventRequest_watch_video_gem_reward_ad() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "watch_video_gem_reward_ad");
		}
		
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_watch_video_gem_reward_ad SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_watch_video_gem_reward_ad Set_auth( string value )
	    {
	       request.AddString("auth", value);
	       return this;
	    }
		
	}
	
		/// <summary>
		/// Reads one fixed leaderboard: the short code is preset, so callers only set paging and
		/// filter options. The typed response exposes the extra per-entry field.
		/// </summary>
		public class LeaderboardDataRequest_LeagueBoards_leaderboard : GSTypedRequest<LeaderboardDataRequest_LeagueBoards_leaderboard, LeaderboardDataResponse_LeagueBoards_leaderboard>{
		
		public LeaderboardDataRequest_LeagueBoards_leaderboard() : base("LeaderboardDataRequest"){
			request.AddString("leaderboardShortCode", "LeagueBoards_leaderboard");
		}
		
		/// <summary>
		/// Returns the leaderboard-specific subclass so that callers can reach the typed entry
		/// lists and not only the base LeaderboardDataResponse members.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			// No cast here: the response constructor takes GSData and is given the GSObject
			// directly.
			return new LeaderboardDataResponse_LeagueBoards_leaderboard(response);
		}
		
		/// <summary>
		/// Unlike the around-me request below, this request can be scoped to a challenge instance.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// entryCount is stored as a number; the setter does not reject zero or negative counts.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
		
		/// <summary>
		/// The list goes in through AddStringList as a list of strings under friendIds.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetFriendIds(System.Collections.Generic.List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
		
		/// <summary>
		/// includeFirst and includeLast are numeric options; the response class below reads lists
		/// under the first and last keys beside data.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
		
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
		
		/// <summary>
		/// offset is only available on this request; the around-me request has no offset setter.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetOffset(long offset)
		{
			request.AddNumber("offset", offset);
			return this;
		}
		
		/// <summary>
		/// social is added as a boolean, not as text or a number.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
		
		/// <summary>
		/// teamIds and teamTypes are both string lists, added the same way as friendIds.
		/// </summary>
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetTeamIds(System.Collections.Generic.List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
		
		public LeaderboardDataRequest_LeagueBoards_leaderboard SetTeamTypes(System.Collections.Generic.List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		
	}
	
		/// <summary>
		/// Around-me read of the same leaderboard. It has no challengeInstanceId or offset setters;
		/// the other options match the data request.
		/// </summary>
		public class AroundMeLeaderboardRequest_LeagueBoards_leaderboard : GSTypedRequest<AroundMeLeaderboardRequest_LeagueBoards_leaderboard, AroundMeLeaderboardResponse_LeagueBoards_leaderboard>{
		
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard() : base("AroundMeLeaderboardRequest"){
			request.AddString("leaderboardShortCode", "LeagueBoards_leaderboard");
		}
		
		/// <summary>
		/// Returns the around-me subclass whose lists wrap entries in the same entry type as the
		/// data response.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new AroundMeLeaderboardResponse_LeagueBoards_leaderboard(response);
		}
		
		/// <summary>
		/// entryCount is numeric, as in the data request.
		/// </summary>
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
		
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetFriendIds(System.Collections.Generic.List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
		
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
		
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
		
		/// <summary>
		/// social is added as a boolean under the same key the data request uses.
		/// </summary>
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
		
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetTeamIds(System.Collections.Generic.List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
		
		public AroundMeLeaderboardRequest_LeagueBoards_leaderboard SetTeamTypes(System.Collections.Generic.List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		
	}
	
}
namespace GameSparks.Api.Responses{
		
		/// <summary>
		/// Entry view for this leaderboard. It keeps every member of the base entry type and adds
		/// the single column read below.
		/// </summary>
		public class _LeaderboardEntry_LeagueBoards_leaderboard : LeaderboardDataResponse._LeaderboardData{
		public _LeaderboardEntry_LeagueBoards_leaderboard(GSData data) : base(data){}
		/// <summary>
		/// The stored key SUM-entry contains a hyphen, which a C# identifier cannot hold, so the
		/// property is named SUM_entry while the lookup keeps the exact key. The result is
		/// nullable, matching GetNumber's result.
		/// </summary>
		public long? SUM_entry{
			get{return response.GetNumber("SUM-entry");}
		}
	}
	
		/// <summary>
		/// Adds typed views of the data, first and last lists to the base response, each element
		/// wrapped as the entry class above.
		/// </summary>
		public class LeaderboardDataResponse_LeagueBoards_leaderboard : LeaderboardDataResponse
		{
			public LeaderboardDataResponse_LeagueBoards_leaderboard(GSData data) : base(data){
			}
			
			/// <summary>
			/// Each access reads the data list from the response again and builds a new
			/// GSEnumerable. The lambda turns each raw GSData element into an entry, so no list is
			/// cached in this class.
			/// </summary>
			public GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard> Data_LeagueBoards_leaderboard{
			get {return new GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_LeagueBoards_leaderboard(data);});}
		}
		
		/// <summary>
		/// Same wrapping as Data_LeagueBoards_leaderboard, applied to the list stored under first.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard> First_LeagueBoards_leaderboard{
			get {return new GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_LeagueBoards_leaderboard(data);});}
		}
		
		/// <summary>
		/// Same wrapping, applied to the list stored under last.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard> Last_LeagueBoards_leaderboard{
			get {return new GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_LeagueBoards_leaderboard(data);});}
		}
		}
	
		
		/// <summary>
		/// Around-me counterpart with the same three typed list properties, so code that reads
		/// entries works alike on both response kinds.
		/// </summary>
		public class AroundMeLeaderboardResponse_LeagueBoards_leaderboard : AroundMeLeaderboardResponse{
		public AroundMeLeaderboardResponse_LeagueBoards_leaderboard(GSData data) : base(data){}
		/// <summary>
		/// Reads data again on each access and wraps every element in
		/// _LeaderboardEntry_LeagueBoards_leaderboard.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard> Data_LeagueBoards_leaderboard{
			get {return new GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_LeagueBoards_leaderboard(data);});}
		}
		
		/// <summary>
		/// first list, wrapped the same way.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard> First_LeagueBoards_leaderboard{
			get {return new GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_LeagueBoards_leaderboard(data);});}
		}
		
		/// <summary>
		/// last list, wrapped the same way.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard> Last_LeagueBoards_leaderboard{
			get {return new GSEnumerable<_LeaderboardEntry_LeagueBoards_leaderboard>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_LeagueBoards_leaderboard(data);});}
		}
	}
	
}
