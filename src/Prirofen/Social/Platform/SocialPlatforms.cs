using UnityEngine;

namespace Prirofen.Social.Platform
{
	/// <summary>
	/// Platform keys; they must match the keys helpers register under.
	/// </summary>
	public class SocialPlatforms
	{
		/// <summary>
		/// Facebook platform
		/// </summary>
		public const string Facebook = "facebook";

		/// <summary>
		/// WeChat platform
		/// </summary>
		public const string WeChat = "wechat";

		/// <summary>
		/// GameSparks platform
		/// </summary>
		public const string GameSparks = "gamesparks";
	}
}
