/*
 * Builds typed client requests that log named events, each class fixing one eventKey and a request
 * type of either "LogEventRequest" or "LogChallengeEventRequest". A caller creates an instance,
 * whose constructor writes the eventKey into the inherited request object, then chains setters
 * that each add one named attribute and return the same instance. Strings go in through AddString,
 * long values through AddNumber and GSData values through AddObject. Every class overrides
 * BuildResponse to wrap the reply in LogEventResponse or LogChallengeEventResponse, matching its
 * second type argument. Most event keys appear twice, once per request type, and only the
 * challenge variants offer SetChallengeInstanceId.
 */
using GameSparks.Api.Requests;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// This file has no LogEventRequest class for the loadGameData key, so this event can be built
	/// here only as a challenge event. The first type argument is the class itself and the second
	/// is the response type that BuildResponse creates.
	/// </summary>
	public class LogChallengeEventRequest_loadGameData : GSTypedRequest<LogChallengeEventRequest_loadGameData,Responses.LogChallengeEventResponse>
	{
		/// <summary>
		/// The base constructor runs first with the request type, then the body stores the fixed
		/// eventKey. No setter in the class writes eventKey, so it stays loadGameData for the life
		/// of the instance.
		/// </summary>
		public LogChallengeEventRequest_loadGameData() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "loadGameData");
		}
		
		/// <summary>
		/// Casts the raw reply to GSData and wraps it in LogChallengeEventResponse, the same type
		/// named as the class's second type argument, so callers get a typed challenge response
		/// rather than the raw object.
		/// </summary>
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_loadGameData SetChallengeInstanceId(string challengeInstanceId)
		{
			// Writes the id under challengeInstanceId and returns this so further setters can
			// chain, for example new
			// LogChallengeEventRequest_loadGameData().SetChallengeInstanceId(id).Set_scriptData(d)
			// yields one request holding eventKey, challengeInstanceId and scriptData.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Unlike the string and number setters elsewhere in the file, this one adds a whole GSData
		/// object through AddObject, so nested key-value data travels as a single scriptData
		/// attribute. No other class here has a scriptData setter.
		/// </summary>
		public LogChallengeEventRequest_loadGameData Set_scriptData(Core.GSData value)
		{
			request.AddObject("scriptData", value);
			return this;
		}
			}
	
	/// <summary>
	/// Builds mountLevelUp_test as a plain event; the class that follows sends the same eventKey
	/// and mount attribute but as a challenge event that can also carry an instance id.
	/// </summary>
	public class LogEventRequest_mountLevelUp_test : GSTypedRequest<LogEventRequest_mountLevelUp_test,Responses.LogEventResponse>
	{
		/// <summary>
		/// Apart from the response type, the request type string passed to base is the only thing
		/// that separates this constructor from the challenge class's constructor below; the
		/// eventKey is identical.
		/// </summary>
		public LogEventRequest_mountLevelUp_test() : base("LogEventRequest")
		{
			request.AddString("eventKey", "mountLevelUp_test");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			// Wraps the reply in LogEventResponse, the type named as this class's second type
			// argument; every challenge class in the file uses LogChallengeEventResponse instead.
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// Stores the value as a string under the key mount. The constructor sets only eventKey, so
		/// a request built without this call simply has no mount attribute.
		/// </summary>
		public LogEventRequest_mountLevelUp_test Set_mount(string value)
		{
			request.AddString("mount", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_mountLevelUp_test, with the same eventKey and mount key
	/// but replies wrapped in LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_mountLevelUp_test : GSTypedRequest<LogChallengeEventRequest_mountLevelUp_test,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_mountLevelUp_test() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "mountLevelUp_test");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_mountLevelUp_test SetChallengeInstanceId(string challengeInstanceId)
		{
			// Same body as every other SetChallengeInstanceId in the file; only the declared
			// return type changes, so that a chain keeps the concrete class and its own setters
			// stay reachable.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Uses the same mount key and string type as the plain class, so code that switches
		/// between the two variants passes identical values.
		/// </summary>
		public LogChallengeEventRequest_mountLevelUp_test Set_mount(string value)
		{
			request.AddString("mount", value);
			return this;
		}
			}
	
	/// <summary>
	/// Collects four attributes for open_chest, two strings and two longs. For example
	/// Set_chestType("a").Set_index(2).Set_useGems(0) leaves the request with eventKey open_chest,
	/// chestType "a", index 2 and useGems 0.
	/// </summary>
	public class LogEventRequest_open_chest : GSTypedRequest<LogEventRequest_open_chest,Responses.LogEventResponse>
	{
		public LogEventRequest_open_chest() : base("LogEventRequest")
		{
			request.AddString("eventKey", "open_chest");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// The auth value is added as an ordinary string attribute next to the others; nothing in
		/// this class checks or changes it before storing.
		/// </summary>
		public LogEventRequest_open_chest Set_auth(string value)
		{
			request.AddString("auth", value);
			return this;
		}
		/// <summary>
		/// The parameter is long, so an int argument widens implicitly; AddNumber stores it as a
		/// number rather than as text.
		/// </summary>
		public LogEventRequest_open_chest Set_index(long value)
		{
			request.AddNumber("index", value);
			return this;
		}
		/// <summary>
		/// chestType is a string here and in payToOpenChest, so both events receive the chest type
		/// in the same form.
		/// </summary>
		public LogEventRequest_open_chest Set_chestType(string value)
		{
			request.AddString("chestType", value);
			return this;
		}
		/// <summary>
		/// Typed long rather than bool, so callers pass a number, which AddNumber stores under
		/// useGems.
		/// </summary>
		public LogEventRequest_open_chest Set_useGems(long value)
		{
			request.AddNumber("useGems", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_open_chest: the same four setters and keys plus
	/// SetChallengeInstanceId, with replies wrapped in LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_open_chest : GSTypedRequest<LogChallengeEventRequest_open_chest,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_open_chest() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "open_chest");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_open_chest SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_open_chest Set_auth(string value)
		{
			request.AddString("auth", value);
			return this;
		}
		/// <summary>
		/// Same key and parameter type as the plain class, so index values move unchanged between
		/// the two variants.
		/// </summary>
		public LogChallengeEventRequest_open_chest Set_index(long value)
		{
			request.AddNumber("index", value);
			return this;
		}
		public LogChallengeEventRequest_open_chest Set_chestType(string value)
		{
			request.AddString("chestType", value);
			return this;
		}
		/// <summary>
		/// As in the plain class, useGems goes through AddNumber, so it is sent as a number here
		/// too.
		/// </summary>
		public LogChallengeEventRequest_open_chest Set_useGems(long value)
		{
			request.AddNumber("useGems", value);
			return this;
		}
			}
	
	/// <summary>
	/// Sends index, chestType and chestTier for payToOpenChest; unlike open_chest it has no auth or
	/// useGems setter.
	/// </summary>
	public class LogEventRequest_payToOpenChest : GSTypedRequest<LogEventRequest_payToOpenChest,Responses.LogEventResponse>
	{
		public LogEventRequest_payToOpenChest() : base("LogEventRequest")
		{
			request.AddString("eventKey", "payToOpenChest");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// index is a long stored through AddNumber, matching the index setters of the open_chest
		/// classes.
		/// </summary>
		public LogEventRequest_payToOpenChest Set_index(long value)
		{
			request.AddNumber("index", value);
			return this;
		}
		public LogEventRequest_payToOpenChest Set_chestType(string value)
		{
			request.AddString("chestType", value);
			return this;
		}
		/// <summary>
		/// chestTier is taken as a string, not a number, so tier values are stored as text under
		/// chestTier.
		/// </summary>
		public LogEventRequest_payToOpenChest Set_chestTier(string value)
		{
			request.AddString("chestTier", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_payToOpenChest with identical keys, plus the instance id
	/// setter.
	/// </summary>
	public class LogChallengeEventRequest_payToOpenChest : GSTypedRequest<LogChallengeEventRequest_payToOpenChest,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_payToOpenChest() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "payToOpenChest");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_payToOpenChest SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_payToOpenChest Set_index(long value)
		{
			request.AddNumber("index", value);
			return this;
		}
		public LogChallengeEventRequest_payToOpenChest Set_chestType(string value)
		{
			request.AddString("chestType", value);
			return this;
		}
		/// <summary>
		/// Same chestTier key and string type as the plain class.
		/// </summary>
		public LogChallengeEventRequest_payToOpenChest Set_chestTier(string value)
		{
			request.AddString("chestTier", value);
			return this;
		}
			}
	
	/// <summary>
	/// Has no setters, so a bare new LogEventRequest_prestige_test() already holds everything this
	/// class can add: the eventKey alone.
	/// </summary>
	public class LogEventRequest_prestige_test : GSTypedRequest<LogEventRequest_prestige_test,Responses.LogEventResponse>
	{
		public LogEventRequest_prestige_test() : base("LogEventRequest")
		{
			request.AddString("eventKey", "prestige_test");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
			}
	
	/// <summary>
	/// The instance id is the only optional attribute this challenge variant adds on top of the
	/// eventKey.
	/// </summary>
	public class LogChallengeEventRequest_prestige_test : GSTypedRequest<LogChallengeEventRequest_prestige_test,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_prestige_test() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "prestige_test");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_prestige_test SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
			}
	
	/// <summary>
	/// Four string attributes for store_purchase_item: item_id, store_type, receipt and appid.
	/// Since receipt takes a string, any receipt data has to be in text form before it is passed
	/// in.
	/// </summary>
	public class LogEventRequest_store_purchase_item : GSTypedRequest<LogEventRequest_store_purchase_item,Responses.LogEventResponse>
	{
		public LogEventRequest_store_purchase_item() : base("LogEventRequest")
		{
			request.AddString("eventKey", "store_purchase_item");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// Keys in this class use snake case such as item_id, so the key strings must be kept
		/// exactly as written for the sent field names to stay the same.
		/// </summary>
		public LogEventRequest_store_purchase_item Set_item_id(string value)
		{
			request.AddString("item_id", value);
			return this;
		}
		/// <summary>
		/// store_type is also the key used by the store_retrieve_listing classes, so both events
		/// carry the store type under the same name.
		/// </summary>
		public LogEventRequest_store_purchase_item Set_store_type(string value)
		{
			request.AddString("store_type", value);
			return this;
		}
		public LogEventRequest_store_purchase_item Set_receipt(string value)
		{
			request.AddString("receipt", value);
			return this;
		}
		/// <summary>
		/// appid is stored as a string like the other three attributes of this event.
		/// </summary>
		public LogEventRequest_store_purchase_item Set_appid(string value)
		{
			request.AddString("appid", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_store_purchase_item with the same four string keys and the
	/// instance id setter.
	/// </summary>
	public class LogChallengeEventRequest_store_purchase_item : GSTypedRequest<LogChallengeEventRequest_store_purchase_item,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_store_purchase_item() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "store_purchase_item");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_store_purchase_item SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Same item_id key as the plain class; the two classes differ only in request type,
		/// response type and the extra instance id.
		/// </summary>
		public LogChallengeEventRequest_store_purchase_item Set_item_id(string value)
		{
			request.AddString("item_id", value);
			return this;
		}
		public LogChallengeEventRequest_store_purchase_item Set_store_type(string value)
		{
			request.AddString("store_type", value);
			return this;
		}
		public LogChallengeEventRequest_store_purchase_item Set_receipt(string value)
		{
			request.AddString("receipt", value);
			return this;
		}
		public LogChallengeEventRequest_store_purchase_item Set_appid(string value)
		{
			request.AddString("appid", value);
			return this;
		}
			}
	
	/// <summary>
	/// Has no setters: the class body ends after BuildResponse, so the request carries only the
	/// remotecall eventKey.
	/// </summary>
	public class LogEventRequest_remotecall : GSTypedRequest<LogEventRequest_remotecall,Responses.LogEventResponse>
	{
		public LogEventRequest_remotecall() : base("LogEventRequest")
		{
			request.AddString("eventKey", "remotecall");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
			
	}
	
	/// <summary>
	/// Beyond the eventKey, SetChallengeInstanceId is the only attribute this variant can add.
	/// </summary>
	public class LogChallengeEventRequest_remotecall : GSTypedRequest<LogChallengeEventRequest_remotecall,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_remotecall() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "remotecall");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_remotecall SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
			}
	
	/// <summary>
	/// Builds removeFriendRequest with one string attribute naming the player.
	/// </summary>
	public class LogEventRequest_removeFriendRequest : GSTypedRequest<LogEventRequest_removeFriendRequest,Responses.LogEventResponse>
	{
		public LogEventRequest_removeFriendRequest() : base("LogEventRequest")
		{
			request.AddString("eventKey", "removeFriendRequest");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// The id goes in as a string under playerIdToRemove; the class offers no other attribute
		/// for this event.
		/// </summary>
		public LogEventRequest_removeFriendRequest Set_playerIdToRemove(string value)
		{
			request.AddString("playerIdToRemove", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_removeFriendRequest, sending the same playerIdToRemove
	/// key.
	/// </summary>
	public class LogChallengeEventRequest_removeFriendRequest : GSTypedRequest<LogChallengeEventRequest_removeFriendRequest,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_removeFriendRequest() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "removeFriendRequest");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_removeFriendRequest SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_removeFriendRequest Set_playerIdToRemove(string value)
		{
			request.AddString("playerIdToRemove", value);
			return this;
		}
			}
	
	/// <summary>
	/// Builds retrieve_api_keys with a single string attribute, key_list_id.
	/// </summary>
	public class LogEventRequest_retrieve_api_keys : GSTypedRequest<LogEventRequest_retrieve_api_keys,Responses.LogEventResponse>
	{
		public LogEventRequest_retrieve_api_keys() : base("LogEventRequest")
		{
			request.AddString("eventKey", "retrieve_api_keys");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// Stored under key_list_id as a string; without this call the request holds only the
		/// eventKey.
		/// </summary>
		public LogEventRequest_retrieve_api_keys Set_key_list_id(string value)
		{
			request.AddString("key_list_id", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_retrieve_api_keys with the same key_list_id setter.
	/// </summary>
	public class LogChallengeEventRequest_retrieve_api_keys : GSTypedRequest<LogChallengeEventRequest_retrieve_api_keys,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_retrieve_api_keys() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "retrieve_api_keys");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_retrieve_api_keys SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_retrieve_api_keys Set_key_list_id(string value)
		{
			request.AddString("key_list_id", value);
			return this;
		}
			}
	
	/// <summary>
	/// No setters, so the request holds only the retrieve_chest_tierinfo eventKey.
	/// </summary>
	public class LogEventRequest_retrieve_chest_tierinfo : GSTypedRequest<LogEventRequest_retrieve_chest_tierinfo,Responses.LogEventResponse>
	{
		public LogEventRequest_retrieve_chest_tierinfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "retrieve_chest_tierinfo");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
			}
	
	/// <summary>
	/// Only the instance id can be added beyond the eventKey.
	/// </summary>
	public class LogChallengeEventRequest_retrieve_chest_tierinfo : GSTypedRequest<LogChallengeEventRequest_retrieve_chest_tierinfo,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_retrieve_chest_tierinfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "retrieve_chest_tierinfo");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_retrieve_chest_tierinfo SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
			}
	
	/// <summary>
	/// No setters, so the request holds only the retrieve_meta_data eventKey.
	/// </summary>
	public class LogEventRequest_retrieve_meta_data : GSTypedRequest<LogEventRequest_retrieve_meta_data,Responses.LogEventResponse>
	{
		public LogEventRequest_retrieve_meta_data() : base("LogEventRequest")
		{
			request.AddString("eventKey", "retrieve_meta_data");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
			}
	
	/// <summary>
	/// Only the instance id can be added beyond the eventKey.
	/// </summary>
	public class LogChallengeEventRequest_retrieve_meta_data : GSTypedRequest<LogChallengeEventRequest_retrieve_meta_data,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_retrieve_meta_data() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "retrieve_meta_data");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_retrieve_meta_data SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
			}
	
	/// <summary>
	/// Builds retrieve_mount_info with one string attribute.
	/// </summary>
	public class LogEventRequest_retrieve_mount_info : GSTypedRequest<LogEventRequest_retrieve_mount_info,Responses.LogEventResponse>
	{
		public LogEventRequest_retrieve_mount_info() : base("LogEventRequest")
		{
			request.AddString("eventKey", "retrieve_mount_info");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// Uses the key mount_type, not the key mount that the mountLevelUp_test classes write, so
		/// the two events name their mount field differently.
		/// </summary>
		public LogEventRequest_retrieve_mount_info Set_mount_type(string value)
		{
			request.AddString("mount_type", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_retrieve_mount_info with the same mount_type key.
	/// </summary>
	public class LogChallengeEventRequest_retrieve_mount_info : GSTypedRequest<LogChallengeEventRequest_retrieve_mount_info,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_retrieve_mount_info() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "retrieve_mount_info");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_retrieve_mount_info SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_retrieve_mount_info Set_mount_type(string value)
		{
			request.AddString("mount_type", value);
			return this;
		}
			}
	
	/// <summary>
	/// Builds retrieve_player_bundle with two string attributes, bundle_id and language.
	/// </summary>
	public class LogEventRequest_retrieve_player_bundle : GSTypedRequest<LogEventRequest_retrieve_player_bundle,Responses.LogEventResponse>
	{
		public LogEventRequest_retrieve_player_bundle() : base("LogEventRequest")
		{
			request.AddString("eventKey", "retrieve_player_bundle");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		public LogEventRequest_retrieve_player_bundle Set_bundle_id(string value)
		{
			request.AddString("bundle_id", value);
			return this;
		}
		/// <summary>
		/// language is a plain string; the class passes it through as given.
		/// </summary>
		public LogEventRequest_retrieve_player_bundle Set_language(string value)
		{
			request.AddString("language", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_retrieve_player_bundle with the same two keys.
	/// </summary>
	public class LogChallengeEventRequest_retrieve_player_bundle : GSTypedRequest<LogChallengeEventRequest_retrieve_player_bundle,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_retrieve_player_bundle() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "retrieve_player_bundle");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_retrieve_player_bundle SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_retrieve_player_bundle Set_bundle_id(string value)
		{
			request.AddString("bundle_id", value);
			return this;
		}
		public LogChallengeEventRequest_retrieve_player_bundle Set_language(string value)
		{
			request.AddString("language", value);
			return this;
		}
			}
	
	/// <summary>
	/// Builds store_retrieve_listing with a single store_type string.
	/// </summary>
	public class LogEventRequest_store_retrieve_listing : GSTypedRequest<LogEventRequest_store_retrieve_listing,Responses.LogEventResponse>
	{
		public LogEventRequest_store_retrieve_listing() : base("LogEventRequest")
		{
			request.AddString("eventKey", "store_retrieve_listing");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// Same store_type key as the store_purchase_item classes.
		/// </summary>
		public LogEventRequest_store_retrieve_listing Set_store_type(string value)
		{
			request.AddString("store_type", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_store_retrieve_listing.
	/// </summary>
	public class LogChallengeEventRequest_store_retrieve_listing : GSTypedRequest<LogChallengeEventRequest_store_retrieve_listing,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_store_retrieve_listing() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "store_retrieve_listing");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_store_retrieve_listing SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_store_retrieve_listing Set_store_type(string value)
		{
			request.AddString("store_type", value);
			return this;
		}
			}
	
	/// <summary>
	/// No setters, so the request holds only the retrieve_mount_level_data eventKey.
	/// </summary>
	public class LogEventRequest_retrieve_mount_level_data : GSTypedRequest<LogEventRequest_retrieve_mount_level_data,Responses.LogEventResponse>
	{
		public LogEventRequest_retrieve_mount_level_data() : base("LogEventRequest")
		{
			request.AddString("eventKey", "retrieve_mount_level_data");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
			}
	
	/// <summary>
	/// Only the instance id can be added beyond the eventKey.
	/// </summary>
	public class LogChallengeEventRequest_retrieve_mount_level_data : GSTypedRequest<LogChallengeEventRequest_retrieve_mount_level_data,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_retrieve_mount_level_data() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "retrieve_mount_level_data");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_retrieve_mount_level_data SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
			}
	
	/// <summary>
	/// Three of its four setters use AddObject to send GSData. Its keys start with a capital letter
	/// (BattleId, ProfilerOutput, EventList, MethodTimes), unlike the other keys in the file, so
	/// they must be kept as written to keep the sent field names.
	/// </summary>
	public class LogEventRequest_SaveProfilerOutput : GSTypedRequest<LogEventRequest_SaveProfilerOutput,Responses.LogEventResponse>
	{
		public LogEventRequest_SaveProfilerOutput() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SaveProfilerOutput");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// BattleId is the one plain string attribute; the other three setters take structured
		/// data.
		/// </summary>
		public LogEventRequest_SaveProfilerOutput Set_BattleId(string value)
		{
			request.AddString("BattleId", value);
			return this;
		}
		/// <summary>
		/// The GSData value is added whole under ProfilerOutput, so nested data is sent as one
		/// attribute.
		/// </summary>
		public LogEventRequest_SaveProfilerOutput Set_ProfilerOutput(Core.GSData value)
		{
			request.AddObject("ProfilerOutput", value);
			return this;
		}
		/// <summary>
		/// Like ProfilerOutput, EventList takes a GSData object rather than a list type, so callers
		/// wrap their entries in GSData first.
		/// </summary>
		public LogEventRequest_SaveProfilerOutput Set_EventList(Core.GSData value)
		{
			request.AddObject("EventList", value);
			return this;
		}
		/// <summary>
		/// MethodTimes is also a GSData object added through AddObject.
		/// </summary>
		public LogEventRequest_SaveProfilerOutput Set_MethodTimes(Core.GSData value)
		{
			request.AddObject("MethodTimes", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_SaveProfilerOutput with the same four keys and the
	/// instance id setter.
	/// </summary>
	public class LogChallengeEventRequest_SaveProfilerOutput : GSTypedRequest<LogChallengeEventRequest_SaveProfilerOutput,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SaveProfilerOutput() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SaveProfilerOutput");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_SaveProfilerOutput SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SaveProfilerOutput Set_BattleId(string value)
		{
			request.AddString("BattleId", value);
			return this;
		}
		public LogChallengeEventRequest_SaveProfilerOutput Set_ProfilerOutput(Core.GSData value)
		{
			request.AddObject("ProfilerOutput", value);
			return this;
		}
		public LogChallengeEventRequest_SaveProfilerOutput Set_EventList(Core.GSData value)
		{
			request.AddObject("EventList", value);
			return this;
		}
		public LogChallengeEventRequest_SaveProfilerOutput Set_MethodTimes(Core.GSData value)
		{
			request.AddObject("MethodTimes", value);
			return this;
		}
			}
	
	/// <summary>
	/// Five attributes: request_type as a number and four strings. The response class further down
	/// uses response_type and host_id where this one has request_type and invitee_id.
	/// </summary>
	public class LogEventRequest_send_match_invitation_request : GSTypedRequest<LogEventRequest_send_match_invitation_request,Responses.LogEventResponse>
	{
		public LogEventRequest_send_match_invitation_request() : base("LogEventRequest")
		{
			request.AddString("eventKey", "send_match_invitation_request");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// request_type is a long stored through AddNumber, so the kind of request is sent as a
		/// number, not a name.
		/// </summary>
		public LogEventRequest_send_match_invitation_request Set_request_type(long value)
		{
			request.AddNumber("request_type", value);
			return this;
		}
		public LogEventRequest_send_match_invitation_request Set_player_id(string value)
		{
			request.AddString("player_id", value);
			return this;
		}
		public LogEventRequest_send_match_invitation_request Set_room_id(string value)
		{
			request.AddString("room_id", value);
			return this;
		}
		/// <summary>
		/// invitee_id appears only in the request classes; the response class has host_id instead.
		/// </summary>
		public LogEventRequest_send_match_invitation_request Set_invitee_id(string value)
		{
			request.AddString("invitee_id", value);
			return this;
		}
		public LogEventRequest_send_match_invitation_request Set_player_name(string value)
		{
			request.AddString("player_name", value);
			return this;
		}
			}
	
	/// <summary>
	/// Challenge twin of LogEventRequest_send_match_invitation_request with the same five keys.
	/// </summary>
	public class LogChallengeEventRequest_send_match_invitation_request : GSTypedRequest<LogChallengeEventRequest_send_match_invitation_request,Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_send_match_invitation_request() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "send_match_invitation_request");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogChallengeEventResponse((Core.GSData)response);
		}
	
		/// <summary> Select a specific challenge instance.  Only needs to be specified for queue, tournament and scheduled challenges. </summary>
		public LogChallengeEventRequest_send_match_invitation_request SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_send_match_invitation_request Set_request_type(long value)
		{
			request.AddNumber("request_type", value);
			return this;
		}
		public LogChallengeEventRequest_send_match_invitation_request Set_player_id(string value)
		{
			request.AddString("player_id", value);
			return this;
		}
		public LogChallengeEventRequest_send_match_invitation_request Set_room_id(string value)
		{
			request.AddString("room_id", value);
			return this;
		}
		public LogChallengeEventRequest_send_match_invitation_request Set_invitee_id(string value)
		{
			request.AddString("invitee_id", value);
			return this;
		}
		public LogChallengeEventRequest_send_match_invitation_request Set_player_name(string value)
		{
			request.AddString("player_name", value);
			return this;
		}
			}
	
	/// <summary>
	/// Exists only as a LogEventRequest in this file; with no challenge variant here, this event
	/// cannot be given a challenge instance id through these classes.
	/// </summary>
	public class LogEventRequest_send_match_invitation_response : GSTypedRequest<LogEventRequest_send_match_invitation_response,Responses.LogEventResponse>
	{
		public LogEventRequest_send_match_invitation_response() : base("LogEventRequest")
		{
			request.AddString("eventKey", "send_match_invitation_response");
		}
		
		protected override Core.GSTypedResponse BuildResponse(Core.GSObject response)
        {
			return new Responses.LogEventResponse((Core.GSData)response);
		}	
	
		/// <summary>
		/// response_type is a long stored as a number, like request_type in the request classes.
		/// </summary>
		public LogEventRequest_send_match_invitation_response Set_response_type(long value)
		{
			request.AddNumber("response_type", value);
			return this;
		}
		public LogEventRequest_send_match_invitation_response Set_player_id(string value)
		{
			request.AddString("player_id", value);
			return this;
		}
		public LogEventRequest_send_match_invitation_response Set_player_name(string value)
		{
			request.AddString("player_name", value);
			return this;
		}
		/// <summary>
		/// host_id is a string attribute that only this class writes.
		/// </summary>
		public LogEventRequest_send_match_invitation_response Set_host_id(string value)
		{
			request.AddString("host_id", value);
			return this;
		}
		/// <summary>
		/// room_id uses the same key as in the invitation request classes, so both events name the
		/// room the same way.
		/// </summary>
		public LogEventRequest_send_match_invitation_response Set_room_id(string value)
		{
			request.AddString("room_id", value);
			return this;
		}
			}
	
}
