/*
 * Defines typed request builders for named server events, with one class per event key and request
 * kind. Each constructor passes either LogEventRequest or LogChallengeEventRequest to the
 * GSTypedRequest base, then writes a fixed eventKey into the inherited request data, so every
 * instance carries its key before any setter runs. Each setter adds one named field and returns
 * the same instance, so callers can chain setters in any order before sending. Each class
 * overrides BuildResponse to wrap the raw reply in LogEventResponse or LogChallengeEventResponse.
 * Most event keys come as a pair: the challenge form adds SetChallengeInstanceId, and loadGameData
 * has only the plain form here.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Challenge form of acceptFriendRequest, with the same eventKey and friendRequestId field as
	/// LogEventRequest_acceptFriendRequest, but sent as a LogChallengeEventRequest and answered
	/// with a LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_acceptFriendRequest : GSTypedRequest<LogChallengeEventRequest_acceptFriendRequest, LogChallengeEventResponse>
   {
   	/// <summary>
   	/// The base constructor runs first and creates the inherited request object, so the line below
   	/// can write the eventKey into it; no setter in this class changes that key afterwards.
   	/// </summary>
   	public LogChallengeEventRequest_acceptFriendRequest() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "acceptFriendRequest");
   	}
   	
      /// <summary>
      /// The `as` cast yields null instead of throwing when the reply is a GSObject that is not a
      /// GSData, so in that case the response constructor receives null.
      /// </summary>
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	/// <summary>
   	/// The constructor never adds challengeInstanceId, so a request built without this call carries
   	/// no such field; returning this keeps the call chainable.
   	/// </summary>
   	public LogChallengeEventRequest_acceptFriendRequest SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

		/// <summary>
		/// Example: new
		/// LogChallengeEventRequest_acceptFriendRequest().SetChallengeInstanceId("c1").Set_friendRequestId("f9")
		/// leaves three entries, eventKey, challengeInstanceId and friendRequestId; the two setters
		/// write different keys, so either order gives the same fields.
		/// </summary>
		public LogChallengeEventRequest_acceptFriendRequest Set_friendRequestId( string value )
		{
			request.AddString("friendRequestId", value);
			return this;
		}
	}


	/// <summary>
	/// Event with no parameters: after construction the request holds only the eventKey
	/// BattleSessionGet, and the class offers no setters.
	/// </summary>
	public class LogEventRequest_BattleSessionGet : GSTypedRequest<LogEventRequest_BattleSessionGet, LogEventResponse>
	{
		public LogEventRequest_BattleSessionGet() : 
			base("LogEventRequest")
		{
			// Every LogEventRequest class passes the same type name to the base, so this eventKey
			// value is what tells BattleSessionGet apart from the other events in the request
			// data.
			request.AddString("eventKey", "BattleSessionGet");
		}
		
		/// <summary>
		/// Every plain LogEventRequest class in this file wraps its reply in a LogEventResponse in
		/// this same way.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
	}
	


	/// <summary>
	/// Challenge form of BattleSessionGet; challengeInstanceId is its only optional field.
	/// </summary>
	public class LogChallengeEventRequest_BattleSessionGet : GSTypedRequest<LogChallengeEventRequest_BattleSessionGet, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_BattleSessionGet() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "BattleSessionGet");
   	}
   	
      /// <summary>
      /// Every challenge class in this file wraps its reply in a LogChallengeEventResponse through
      /// the same as-GSData conversion.
      /// </summary>
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_BattleSessionGet SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Carries three string fields, post_id, button_id and action, each written by its own setter;
	/// the constructor adds none of them, so any field left unset is absent from the request.
	/// </summary>
	public class LogEventRequest_bulletin_actionhandler : GSTypedRequest<LogEventRequest_bulletin_actionhandler, LogEventResponse>
	{
		public LogEventRequest_bulletin_actionhandler() : base("LogEventRequest")
		{
			// The base call and the body share one line here, but the order is unchanged: the base
			// sets up the request data, then the eventKey is added.
			request.AddString("eventKey", "bulletin_actionhandler");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}

		/// <summary>
		/// Example chain: new
		/// LogEventRequest_bulletin_actionhandler().Set_post_id("p1").Set_button_id("b2").Set_action("tap")
		/// yields four entries: eventKey, post_id, button_id and action.
		/// </summary>
		public LogEventRequest_bulletin_actionhandler Set_post_id( string value )
		{
			request.AddString("post_id", value);
			return this;
		}

		public LogEventRequest_bulletin_actionhandler Set_button_id( string value )
		{
			request.AddString("button_id", value);
			return this;
		}

		public LogEventRequest_bulletin_actionhandler Set_action( string value )
		{
			request.AddString("action", value);
			return this;
		}
	}
	

	/// <summary>
	/// Challenge form of bulletin_actionhandler, with the same three string setters plus
	/// challengeInstanceId, so it has four optional fields in all.
	/// </summary>
	public class LogChallengeEventRequest_bulletin_actionhandler : GSTypedRequest<LogChallengeEventRequest_bulletin_actionhandler, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_bulletin_actionhandler() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "bulletin_actionhandler");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	/// <summary>
   	/// Because it returns this, the challenge id can go anywhere in a chain, before or after the
   	/// post, button and action fields.
   	/// </summary>
   	public LogChallengeEventRequest_bulletin_actionhandler SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

		public LogChallengeEventRequest_bulletin_actionhandler Set_post_id( string value )
		{
			request.AddString("post_id", value);
			return this;
		}

		public LogChallengeEventRequest_bulletin_actionhandler Set_button_id( string value )
		{
			request.AddString("button_id", value);
			return this;
		}

		public LogChallengeEventRequest_bulletin_actionhandler Set_action( string value )
		{
			request.AddString("action", value);
			return this;
		}
	}


	/// <summary>
	/// Parameterless event keyed cam_testHarness; only the eventKey is sent.
	/// </summary>
	public class LogEventRequest_cam_testHarness : GSTypedRequest<LogEventRequest_cam_testHarness, LogEventResponse>
	{
		public LogEventRequest_cam_testHarness() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "cam_testHarness");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		

	}
	


	/// <summary>
	/// Challenge form of cam_testHarness; SetChallengeInstanceId is its only setter.
	/// </summary>
	public class LogChallengeEventRequest_cam_testHarness : GSTypedRequest<LogChallengeEventRequest_cam_testHarness, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_cam_testHarness() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "cam_testHarness");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_cam_testHarness SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Takes message_id and channel_name as strings, and each setter writes its value by name into
	/// the request data.
	/// </summary>
	public class LogEventRequest_ChatReportUser : GSTypedRequest<LogEventRequest_ChatReportUser, LogEventResponse>
	{
		public LogEventRequest_ChatReportUser() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "ChatReportUser");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// Example: Set_message_id("m5").Set_channel_name("general") on a new instance leaves
		/// eventKey ChatReportUser, message_id m5 and channel_name general.
		/// </summary>
		public LogEventRequest_ChatReportUser Set_message_id( string value )
		{
			request.AddString("message_id", value);
			return this;
		}
		
		public LogEventRequest_ChatReportUser Set_channel_name( string value )
		{
			request.AddString("channel_name", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge form of ChatReportUser, with the same two fields plus challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_ChatReportUser : GSTypedRequest<LogChallengeEventRequest_ChatReportUser, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_ChatReportUser() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "ChatReportUser");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	/// <summary>
   	/// Nothing checks that the id refers to a real challenge; the string goes into the request as
   	/// given.
   	/// </summary>
   	public LogChallengeEventRequest_ChatReportUser SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_ChatReportUser Set_message_id( string value )
		{
			request.AddString("message_id", value);
			return this;
		}
		
		public LogChallengeEventRequest_ChatReportUser Set_channel_name( string value )
		{
			request.AddString("channel_name", value);
			return this;
		}
	}


	/// <summary>
	/// Sends a single cmd string under the eventKey command; the string is added as given, and
	/// nothing here parses or checks it.
	/// </summary>
	public class LogEventRequest_command : GSTypedRequest<LogEventRequest_command, LogEventResponse>
	{
		public LogEventRequest_command() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "command");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		

		public LogEventRequest_command Set_cmd( string value )
		{
			request.AddString("cmd", value);
			return this;
		}
		

	}
	


	/// <summary>
	/// Challenge form of command, which pairs cmd with challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_command : GSTypedRequest<LogChallengeEventRequest_command, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_command() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "command");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_command SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	

		public LogChallengeEventRequest_command Set_cmd( string value )
		{
			request.AddString("cmd", value);
			return this;
		}
		

	}


	/// <summary>
	/// Unlike the string setters elsewhere, Set_loadout nests a whole GSData object under the
	/// loadout key by way of AddObject.
	/// </summary>
	public class LogEventRequest_battle_consumable_equip : GSTypedRequest<LogEventRequest_battle_consumable_equip, LogEventResponse>
	{
		public LogEventRequest_battle_consumable_equip() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "battle_consumable_equip");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// The caller builds the loadout structure; this method only places it under the key
		/// loadout and returns this.
		/// </summary>
		public LogEventRequest_battle_consumable_equip Set_loadout( GSData value )
		{
			request.AddObject("loadout", value);
			return this;
		}
	}


	/// <summary>
	/// Challenge form of battle_consumable_equip, which takes the same nested loadout object plus
	/// challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_battle_consumable_equip : GSTypedRequest<LogChallengeEventRequest_battle_consumable_equip, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_battle_consumable_equip() : base("LogChallengeEventRequest")
   	{
   		// Even with the base call on the same line, the eventKey is written only after the base
   		// has created the request data.
   		request.AddString("eventKey", "battle_consumable_equip");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_battle_consumable_equip SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_battle_consumable_equip Set_loadout( GSData value )
		{
			request.AddObject("loadout", value);
			return this;
		}
	}


	/// <summary>
	/// Same shape as acceptFriendRequest, with one friendRequestId string, but under the eventKey
	/// declineFriendRequest.
	/// </summary>
	public class LogEventRequest_declineFriendRequest : GSTypedRequest<LogEventRequest_declineFriendRequest, LogEventResponse>
	{
		public LogEventRequest_declineFriendRequest() : base("LogEventRequest")
		{
			request.AddString("eventKey", "declineFriendRequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_declineFriendRequest Set_friendRequestId( string value )
		{
			request.AddString("friendRequestId", value);
			return this;
		}
	}
	


	/// <summary>
	/// Challenge form of declineFriendRequest, adding challengeInstanceId to the friendRequestId
	/// field.
	/// </summary>
	public class LogChallengeEventRequest_declineFriendRequest : GSTypedRequest<LogChallengeEventRequest_declineFriendRequest, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_declineFriendRequest() : base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "declineFriendRequest");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_declineFriendRequest SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_declineFriendRequest Set_friendRequestId( string value )
		{
			request.AddString("friendRequestId", value);
			return this;
		}
	}


	/// <summary>
	/// Sends one friendId string under forceFriends; the key is friendId, not the friendRequestId
	/// used by the accept and decline classes.
	/// </summary>
	public class LogEventRequest_forceFriends : GSTypedRequest<LogEventRequest_forceFriends, LogEventResponse>
	{
		public LogEventRequest_forceFriends() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "forceFriends");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_forceFriends Set_friendId( string value )
		{
			request.AddString("friendId", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge form of forceFriends, with friendId plus challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_forceFriends : GSTypedRequest<LogChallengeEventRequest_forceFriends, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_forceFriends() : base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "forceFriends");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_forceFriends SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_forceFriends Set_friendId( string value )
		{
			request.AddString("friendId", value);
			return this;
		}
	}


	/// <summary>
	/// Uses potentialFriendId as its one field, a different key from the friendId of forceFriends
	/// and the friendRequestId of accept and decline.
	/// </summary>
	public class LogEventRequest_friendRequest : GSTypedRequest<LogEventRequest_friendRequest, LogEventResponse>
	{
		public LogEventRequest_friendRequest() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "friendRequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_friendRequest Set_potentialFriendId( string value )
		{
			request.AddString("potentialFriendId", value);
			return this;
		}
	}
	


	/// <summary>
	/// Challenge form of friendRequest, with potentialFriendId plus challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_friendRequest : GSTypedRequest<LogChallengeEventRequest_friendRequest, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_friendRequest() : base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "friendRequest");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_friendRequest SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_friendRequest Set_potentialFriendId( string value )
		{
			request.AddString("potentialFriendId", value);
			return this;
		}
	}


	/// <summary>
	/// No parameters, so only the eventKey GetLastChats is sent.
	/// </summary>
	public class LogEventRequest_GetLastChats : GSTypedRequest<LogEventRequest_GetLastChats, LogEventResponse>
	{
		public LogEventRequest_GetLastChats() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "GetLastChats");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		

	}
	


	/// <summary>
	/// Challenge form of GetLastChats; the challenge id is its only field besides the eventKey.
	/// </summary>
	public class LogChallengeEventRequest_GetLastChats : GSTypedRequest<LogChallengeEventRequest_GetLastChats, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_GetLastChats() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "GetLastChats");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_GetLastChats SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Parameterless event keyed givePlayerStarterPackDeal; the class adds nothing beyond the
	/// eventKey.
	/// </summary>
	public class LogEventRequest_givePlayerStarterPackDeal : GSTypedRequest<LogEventRequest_givePlayerStarterPackDeal, LogEventResponse>
	{
		public LogEventRequest_givePlayerStarterPackDeal() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "givePlayerStarterPackDeal");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
	}


	/// <summary>
	/// Challenge form of givePlayerStarterPackDeal, whose only setter is SetChallengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_givePlayerStarterPackDeal : GSTypedRequest<LogChallengeEventRequest_givePlayerStarterPackDeal, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_givePlayerStarterPackDeal() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "givePlayerStarterPackDeal");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_givePlayerStarterPackDeal SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Mixes value types: Set_score_val adds a number through AddNumber while Set_playerName adds a
	/// string, so the two keys reach the request as different kinds of value.
	/// </summary>
	public class LogEventRequest_player_leaderboard_entry : GSTypedRequest<LogEventRequest_player_leaderboard_entry, LogEventResponse>
	{
		public LogEventRequest_player_leaderboard_entry() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "player_leaderboard_entry");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// Takes a long, so any 64-bit integer is accepted; there is no range check here, and
		/// negative or zero scores pass through unchanged.
		/// </summary>
		public LogEventRequest_player_leaderboard_entry Set_score_val( long value )
		{
			request.AddNumber("score_val", value);
			return this;
		}
		
		public LogEventRequest_player_leaderboard_entry Set_playerName( string value )
		{
			// playerName is sent as supplied; this class does no trimming or validation.
			request.AddString("playerName", value);
			return this;
		}
	}
	


	/// <summary>
	/// Challenge form of player_leaderboard_entry, with score_val as a number, playerName as a
	/// string and the challenge id.
	/// </summary>
	public class LogChallengeEventRequest_player_leaderboard_entry : GSTypedRequest<LogChallengeEventRequest_player_leaderboard_entry, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_player_leaderboard_entry() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "player_leaderboard_entry");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_player_leaderboard_entry SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		/// <summary>
		/// Example: Set_score_val(1500).Set_playerName("Ann") on a new instance adds score_val 1500
		/// as a number and playerName Ann as a string, next to eventKey.
		/// </summary>
		public LogChallengeEventRequest_player_leaderboard_entry Set_score_val( long value )
		{
			request.AddNumber("score_val", value);
			return this;
		}
		
		public LogChallengeEventRequest_player_leaderboard_entry Set_playerName( string value )
		{
			request.AddString("playerName", value);
			return this;
		}
	}


	/// <summary>
	/// Parameterless event keyed leaderboard_test.
	/// </summary>
	public class LogEventRequest_leaderboard_test : GSTypedRequest<LogEventRequest_leaderboard_test, LogEventResponse>
	{
		public LogEventRequest_leaderboard_test() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "leaderboard_test");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
	}
	


	/// <summary>
	/// Challenge form of leaderboard_test, carrying only the eventKey and an optional
	/// challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_leaderboard_test : GSTypedRequest<LogChallengeEventRequest_leaderboard_test, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_leaderboard_test() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "leaderboard_test");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_leaderboard_test SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Its single field, entry, is a long added with AddNumber rather than a string.
	/// </summary>
	public class LogEventRequest_LeagueBoards_LBEntry : GSTypedRequest<LogEventRequest_LeagueBoards_LBEntry, LogEventResponse>
	{
		public LogEventRequest_LeagueBoards_LBEntry() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "LeagueBoards_LBEntry");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_LeagueBoards_LBEntry Set_entry( long value )
		{
			request.AddNumber("entry", value);
			return this;
		}
	}
	


	/// <summary>
	/// Challenge form of LeagueBoards_LBEntry, keeping entry numeric alongside the string
	/// challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_LeagueBoards_LBEntry : GSTypedRequest<LogChallengeEventRequest_LeagueBoards_LBEntry, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_LeagueBoards_LBEntry() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "LeagueBoards_LBEntry");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_LeagueBoards_LBEntry SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_LeagueBoards_LBEntry Set_entry( long value )
		{
			request.AddNumber("entry", value);
			return this;
		}
	}


	/// <summary>
	/// Parameterless event keyed LeagueBoards_leagueChecker.
	/// </summary>
	public class LogEventRequest_LeagueBoards_leagueChecker : GSTypedRequest<LogEventRequest_LeagueBoards_leagueChecker, LogEventResponse>
	{
		public LogEventRequest_LeagueBoards_leagueChecker() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "LeagueBoards_leagueChecker");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
	}
	


	/// <summary>
	/// Challenge form of LeagueBoards_leagueChecker with no fields beyond the challenge id.
	/// </summary>
	public class LogChallengeEventRequest_LeagueBoards_leagueChecker : GSTypedRequest<LogChallengeEventRequest_LeagueBoards_leagueChecker, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_LeagueBoards_leagueChecker() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "LeagueBoards_leagueChecker");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_LeagueBoards_leagueChecker SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Carries a leagueId string; LeagueBoards_updatePlayerLeagues uses the same key name.
	/// </summary>
	public class LogEventRequest_LeagueBoards_leagueEndTime : GSTypedRequest<LogEventRequest_LeagueBoards_leagueEndTime, LogEventResponse>
	{
		public LogEventRequest_LeagueBoards_leagueEndTime() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "LeagueBoards_leagueEndTime");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// Example: new LogEventRequest_LeagueBoards_leagueEndTime().Set_leagueId("L2") leaves
		/// eventKey LeagueBoards_leagueEndTime and leagueId L2.
		/// </summary>
		public LogEventRequest_LeagueBoards_leagueEndTime Set_leagueId( string value )
		{
			request.AddString("leagueId", value);
			return this;
		}
	}
	


	/// <summary>
	/// Challenge form of LeagueBoards_leagueEndTime, with leagueId plus challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_LeagueBoards_leagueEndTime : GSTypedRequest<LogChallengeEventRequest_LeagueBoards_leagueEndTime, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_LeagueBoards_leagueEndTime() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "LeagueBoards_leagueEndTime");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_LeagueBoards_leagueEndTime SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_LeagueBoards_leagueEndTime Set_leagueId( string value )
		{
			request.AddString("leagueId", value);
			return this;
		}
	}


	/// <summary>
	/// No setters: only the eventKey LeagueBoards_postScore is sent.
	/// </summary>
	public class LogEventRequest_LeagueBoards_postScore : GSTypedRequest<LogEventRequest_LeagueBoards_postScore, LogEventResponse>
	{
		public LogEventRequest_LeagueBoards_postScore() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "LeagueBoards_postScore");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
	}
	


	/// <summary>
	/// Challenge form of LeagueBoards_postScore; it can add a challenge id but no other field.
	/// </summary>
	public class LogChallengeEventRequest_LeagueBoards_postScore : GSTypedRequest<LogChallengeEventRequest_LeagueBoards_postScore, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_LeagueBoards_postScore() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "LeagueBoards_postScore");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_LeagueBoards_postScore SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}

	}


	/// <summary>
	/// Takes three strings, leagueId, jsonOldLeague and leagueType, each set independently and each
	/// absent unless its setter is called.
	/// </summary>
	public class LogEventRequest_LeagueBoards_updatePlayerLeagues : GSTypedRequest<LogEventRequest_LeagueBoards_updatePlayerLeagues, LogEventResponse>
	{
		public LogEventRequest_LeagueBoards_updatePlayerLeagues() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "LeagueBoards_updatePlayerLeagues");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_LeagueBoards_updatePlayerLeagues Set_leagueId( string value )
		{
			request.AddString("leagueId", value);
			return this;
		}
		
		/// <summary>
		/// The value goes in as a plain string; nothing here serializes or parses it, so the caller
		/// must pass it already in its final text form.
		/// </summary>
		public LogEventRequest_LeagueBoards_updatePlayerLeagues Set_jsonOldLeague( string value )
		{
			request.AddString("jsonOldLeague", value);
			return this;
		}
		
		public LogEventRequest_LeagueBoards_updatePlayerLeagues Set_leagueType( string value )
		{
			request.AddString("leagueType", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge form of LeagueBoards_updatePlayerLeagues, with the same three string fields plus
	/// challengeInstanceId, four optional fields in all.
	/// </summary>
	public class LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues : GSTypedRequest<LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues, LogChallengeEventResponse>
   {
   	public LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues() : 
   			base("LogChallengeEventRequest")
   	{
   		request.AddString("eventKey", "LeagueBoards_updatePlayerLeagues");
   	}
   	
      protected override GSTypedResponse BuildResponse(GSObject response)
      {
         return new LogChallengeEventResponse(response as GSData);
      }
      
   	public LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues SetChallengeInstanceId(string challengeInstanceId)
   	{
   		request.AddString("challengeInstanceId", challengeInstanceId);
   		return this;
   	}
   	
		public LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues Set_leagueId( string value )
		{
			request.AddString("leagueId", value);
			return this;
		}
		
		/// <summary>
		/// As in the plain form, jsonOldLeague is stored as an unmodified string.
		/// </summary>
		public LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues Set_jsonOldLeague( string value )
		{
			request.AddString("jsonOldLeague", value);
			return this;
		}
		
		public LogChallengeEventRequest_LeagueBoards_updatePlayerLeagues Set_leagueType( string value )
		{
			request.AddString("leagueType", value);
			return this;
		}
	}
	


	/// <summary>
	/// The only event in this file without a LogChallengeEventRequest counterpart; its one setter
	/// adds a nested GSData under scriptData.
	/// </summary>
	public class LogEventRequest_loadGameData : GSTypedRequest<LogEventRequest_loadGameData, LogEventResponse>
	{
		public LogEventRequest_loadGameData() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "loadGameData");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// Example: new LogEventRequest_loadGameData().Set_scriptData(d) leaves two entries,
		/// eventKey loadGameData and the object d under scriptData, added with AddObject as in
		/// Set_loadout.
		/// </summary>
		public LogEventRequest_loadGameData Set_scriptData( GSData value )
		{
			request.AddObject("scriptData", value);
			return this;
		}
	}
	
}
