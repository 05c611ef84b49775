/*
 * Loads a file by relative path with up to three fallbacks, each a Unity WWW request run as a
 * coroutine on the PluginManager instance. The first try is the copy under the persistent data
 * path. Next comes the server URL, tried only when the device reports carrier or local-network
 * reachability, and its bytes are saved back to persistent storage. The last try is the streaming
 * assets folder. The callback gets the first WWW without an error, or null when all of them fail.
 */
namespace BrivaRex
{
	using System;
	using System.Collections;
	using System.IO;
	using UnityEngine;

	public static class Utilities
	{
		public static Coroutine StartCoroutine(IEnumerator coroutine)
		{
			return PluginManager.Instance.StartCoroutine(coroutine);
		}

		/// <summary>
		/// Returns the coroutine handle at once; the callback runs later, exactly once, from inside
		/// the coroutine.
		/// </summary>
		public static Coroutine GetDataFromCacheOrInternetOrAssets(string server, string path, Action<WWW> action)
		{
			return StartCoroutine(GetDataFromCacheOrInternetOrAssetsCoroutine(server, path, action));
		}

		static IEnumerator GetDataFromCacheOrInternetOrAssetsCoroutine(string server, string path, Action<WWW> action)
		{
			string filePath = Path.Combine(Application.persistentDataPath, path);
			WWW www = new WWW("file:///" + filePath);
			PluginManager.Log("Downloading from " + www.url);
			yield return www;

			if (www.error == null)
			{
				action(www);
				yield break;
			}

			PluginManager.Log(www.error);
			PluginManager.Log("File not found at " + filePath);

			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
				|| Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				// The remote URL is the server and the path joined by a slash.
				filePath = server + "/" + path;
				www = new WWW(filePath);
				PluginManager.Log("Downloading from " + www.url);
				yield return www;

				if (www.error == null)
				{
					// The bytes are cached under the same relative path, so the next call is
					// answered by the first, local step.
					SaveDataInPersistantStorage(path, www.bytes);
					action(www);
					yield break;
				}

				PluginManager.Log(www.error);
			}

			filePath = Path.Combine(Application.streamingAssetsPath, path);
			// On Android the streaming assets path is already a jar: URL, so it gets no file scheme.
			www = new WWW(filePath.Contains("://") ? filePath : "file:///" + filePath);
			PluginManager.Log("Downloading from " + www.url);
			yield return www;

			if (www.error == null)
			{
				action(www);
				yield break;
			}

			PluginManager.Log(www.error);
			action(null);
		}

		public static IEnumerator GET(string url, Action<WWW> action)
		{
			WWW www = new WWW(url);
			PluginManager.Log("Sending GET request to " + url);
			yield return www;
			action(www);
		}

		public static void SendGetRequest(string url, Action<WWW> action)
		{
			PluginManager.Instance.StartCoroutine(GET(url, action));
		}

		public static void SaveDataInPersistantStorage(string pathInStorage, byte[] data)
		{
			// The path is joined with a forward slash and an existing file is overwritten; any
			// folder in pathInStorage must already exist, since File.WriteAllBytes does not create
			// directories.
			File.WriteAllBytes(Application.persistentDataPath + "/" + pathInStorage, data);
			PluginManager.Log("Saved " + pathInStorage);
		}

		public static void SaveTextInPersistantStorage(string pathInStorage, string content)
		{
			File.WriteAllText(Application.persistentDataPath + "/" + pathInStorage, content);
			PluginManager.Log("Saved " + pathInStorage);
		}
	}
}
