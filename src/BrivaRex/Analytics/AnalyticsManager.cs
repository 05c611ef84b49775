namespace BrivaRex.Analytics
{
	using UnityEngine;
	using BrivaRex.WebView;

	/// <summary>
	/// Sends analytics through the native plug-in; the session starts with the app's key.
	/// </summary>
	public class AnalyticsManager
	{
		public AnalyticsManager()
		{
			NativePluginManager.PluginInstance.Call("startAnalyticsSession", BrivaRexConfig.FLURRY_ANDROID);
		}

		/// <summary>
		/// Parameters are key/value pairs: key, value, key, value; a key without a value is dropped.
		/// </summary>
		public void LogEvent(string name, params string[] parameters)
		{
			AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
			for (int i = 0; i + 1 < parameters.Length; i += 2)
				map.Call("put", parameters[i], parameters[i + 1]);

			NativePluginManager.PluginInstance.Call("logEvent", name, map);
		}
	}
}
