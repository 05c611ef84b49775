/*
 * Thin wrapper that holds one AndroidWV and forwards close, load and display calls to it; loads
 * always pass 0 as the pixel argument.
 */
namespace BrivaRex.WebView
{
    using UnityEngine;
    using UnityEngine.UI;

    public class WebViewManager
    {
        public delegate void WebViewClosed(bool status);
        public event WebViewClosed webViewClosed;

        AndroidWV webView = new AndroidWV();

        public WebViewManager()
        {
        }

        public void closeWebView()
        {
            // Overload resolution picks the parameterless closeWebView, which calls the plugin's
            // closeWebView and not closeBrowserView.
            webView.closeWebView();
        }

        public void loadWebView(string webURL, System.Func<string, string> redir, System.Action<string> handler = null)
        {
            webView.loadWebView(webURL, 0, redir, handler);
        }

        public void displayWebView()
        {
            webView.displayWebView();
        }
    }
}
