namespace BrivaRex.MoreApps
{
	using System.Xml.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using BrivaRex.WebView;

	/// <summary>
	/// Shows the first app of the thumbs list as a button; its tap opens the app's page in the web
	/// view, and closing that sets moreAppsClose for PluginManager to report.
	/// </summary>
	public class MoreAppsThumb
	{
		public bool moreAppsClose;

		public void DisplayMoreAppsThumb(Canvas canvas)
		{
			// The list is kept flat under its file name in the cache and the streaming assets.
			int slash = BrivaRexConfig.XML_URL.LastIndexOf('/');
			Utilities.GetDataFromCacheOrInternetOrAssets(BrivaRexConfig.XML_URL.Substring(0, slash),
				BrivaRexConfig.XML_URL.Substring(slash + 1), www =>
				{
					if (www != null)
						ShowThumb(canvas, XDocument.Parse(www.text).Root.Element("app").Attribute("link").Value);
				});
		}

		void ShowThumb(Canvas canvas, string link)
		{
			GameObject thumb = new GameObject("MoreAppsThumb");
			thumb.transform.SetParent(canvas.transform, false);
			thumb.AddComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/MoreAppsThumb");
			thumb.AddComponent<Button>().onClick.AddListener(() => OpenLink(canvas, link));
		}

		void OpenLink(Canvas canvas, string link)
		{
			WebViewUI webViewUI = canvas.GetComponent<WebViewUI>();
			if (webViewUI == null)
			{
				webViewUI = canvas.gameObject.AddComponent<WebViewUI>();
				webViewUI.webViewClosed += OnWebViewClosed;
			}

			webViewUI.OpenWebView();
			PluginManager.Instance.webView.loadWebView(link, url => url);
			PluginManager.Instance.webView.displayWebView();
		}

		void OnWebViewClosed(bool status)
		{
			PluginManager.Instance.webView.closeWebView();
			moreAppsClose = true;
		}
	}
}
