/*
 * Bridges to an Android Java plugin through Unity's AndroidJava types. AndroidWV forwards web view
 * commands as method calls on one plugin instance. NativePluginManager creates that instance
 * lazily, after handing the plugin class the current Unity activity. WebViewCallback is a proxy
 * for a Java callback interface, and the plugin calls back through it to report a closed browser
 * with an int result or to ask C# what a URL should be redirected to.
 */
namespace BrivaRex.WebView
{
	using UnityEngine;
	using System;

	public class AndroidWV
	{
		public void openWebView(string webURL, int pixelScale, Func<string, string> redir, Action<string> handler = null)
		{
			// The string-handler constructor is chosen here; redirect is assigned before the proxy
			// goes to the plugin because redirectURL calls it.
			WebViewCallback callBack = new WebViewCallback(handler);
			callBack.redirect = redir;
			NativePluginManager.PluginInstance.Call("showBrowserView", webURL, pixelScale, callBack);
		}

		public void closeWebView(Action<int> closeBrowserHandler = null)
		{
			NativePluginManager.PluginInstance.Call("closeBrowserView", new WebViewCallback(closeBrowserHandler));
		}

		public void closeWebView()
		{
			NativePluginManager.PluginInstance.Call("closeWebView");
		}

		public void loadWebView(string url, int pixelShift, Func<string, string> redir, Action<string> handler)
		{
			WebViewCallback callBack = new WebViewCallback(handler);
			callBack.redirect = redir;
			NativePluginManager.PluginInstance.Call("loadWebView", url, pixelShift, callBack);
		}

		public void displayWebView()
		{
			NativePluginManager.PluginInstance.Call("displayWebView");
		}
	}

	public class NativePluginManager
	{
		public const string packageName = "com.zendaro.unity";
		public const string pluginName = packageName + ".BrivaRex";
		static AndroidJavaClass _pluginClass;
		static AndroidJavaObject _pluginInstance;

		public static AndroidJavaClass PluginClass
		{
			get
			{
				if (_pluginClass == null)
				{
					// On first use the plugin class's static mainActivity field is set to Unity's
					// current activity, before any instance is requested.
					_pluginClass = new AndroidJavaClass(pluginName);
					AndroidJavaClass cls_UnityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject obj_Activity = cls_UnityActivity.GetStatic<AndroidJavaObject>("currentActivity");
					// _pluginClass is already assigned, so this nested PluginClass read returns it
					// without entering this block again.
					PluginClass.SetStatic("mainActivity", obj_Activity);
				}
				return _pluginClass;
			}
		}

		public static AndroidJavaObject PluginInstance
		{
			get
			{
				if (_pluginInstance == null)
				{
					// Obtained once through the plugin's static getInstance and then reused by
					// every AndroidWV call.
					_pluginInstance = PluginClass.CallStatic<AndroidJavaObject>("getInstance");
				}
				return _pluginInstance;
			}
		}
	}

	public class WebViewCallback : AndroidJavaProxy
	{
		public Func<string, string> redirect;
		Action<int> closeBrowserHandler;
		Action<string> urlHandler;

		/// <summary>
		/// Both constructors bind the proxy to the plugin's WebViewCallback interface; the delegate
		/// type passed in decides which handler is stored.
		/// </summary>
		public WebViewCallback(Action<int> closeBrowserHandlerIn) : base(NativePluginManager.packageName + ".WebViewCallback")
		{
			closeBrowserHandler = closeBrowserHandlerIn;
		}

		public WebViewCallback(Action<string> urlHandlerIn) : base(NativePluginManager.packageName + ".WebViewCallback")
		{
			this.urlHandler = urlHandlerIn;
		}

		public void closeBrowserView(int result)
		{
			if (closeBrowserHandler != null)
				closeBrowserHandler(result);
		}

		/// <summary>
		/// Called from Java; returns whatever the redirect function maps the URL to.
		/// </summary>
		public string redirectURL(string url)
		{
			Debug.Log("Redirecting to " + url);
			return redirect(url);
		}
	}
}
