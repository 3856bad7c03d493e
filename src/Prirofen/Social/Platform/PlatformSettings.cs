using UnityEngine;

namespace Prirofen.Social.Platform
{
	/// <summary>
	/// The default platform is overwritten at runtime by helpers that register as default.
	/// </summary>
	public class PlatformSettings : ScriptableObject
	{
		/// <summary>
		/// Default social platform
		/// </summary>
		public string defaultPlatform;
	}
}
