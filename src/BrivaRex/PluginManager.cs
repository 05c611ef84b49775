/*
 * Keeps one persistent PluginManager that builds the plugin's localization, UI, analytics, player
 * info, web view and more-apps thumbnail objects and exposes them through read-only properties.
 * Reading Instance creates a GameObject carrying this component when none exists. Awake then
 * registers it, keeps it across scene loads and constructs the subsystems, so the properties
 * return null until Awake has run. Update polls the thumbnail's close flag each frame and turns it
 * into the webViewClosed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrivaRex
{
    public class PluginManager : MonoBehaviour
    {
        public const float version = 1.1f;
        static PluginManager _instance;
        public delegate void WebViewClosed(bool status);

        private BrivaRex.Analytics.AnalyticsManager _analytics;
        private BrivaRex.UI.UIManager _ui;

        PlayerInfo _playerInfo;
        BrivaRex.WebView.WebViewManager _webView;
        BrivaRex.MoreApps.MoreAppsThumb _moreAppsThumb;
        BrivaRex.Localization.LocalizationManager _localization;

        public BrivaRex.Analytics.AnalyticsManager analytics
        {
            get { return _analytics; }
        }

        public BrivaRex.UI.UIManager ui
        {
            get { return _ui; }
        }

        public PlayerInfo playerInfo
        {
            get { return _playerInfo; }
        }

        public BrivaRex.WebView.WebViewManager webView
        {
            get { return _webView; }
        }

        public BrivaRex.MoreApps.MoreAppsThumb moreAppsThumb
        {
            get { return _moreAppsThumb; }
        }

        public event WebViewClosed webViewClosed;

        public BrivaRex.Localization.LocalizationManager localization { get { return _localization; } }

        public static PluginManager Instance
        {
            get
            {
                // AddComponent runs Awake at once on the new active GameObject, and Awake assigns
                // _instance, so the return below sees the new instance.
                if (_instance == null)
                {
                    new GameObject("BrivaRex").AddComponent<PluginManager>();
                }
                return _instance;
            }
        }

        void Awake()
        {
            // A second PluginManager, such as one placed in a later scene, destroys its whole
            // GameObject and returns before building subsystems, which leaves the first instance
            // and its objects in place.
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);

            _localization = new BrivaRex.Localization.LocalizationManager();
            _ui = new BrivaRex.UI.UIManager();
            _analytics = new BrivaRex.Analytics.AnalyticsManager();
            _playerInfo = PlayerInfo.GetPlayerInfo();
            _webView = new BrivaRex.WebView.WebViewManager();
            _moreAppsThumb = new BrivaRex.MoreApps.MoreAppsThumb();
        }

        static internal void Log(string logMessage)
        {
        }

        internal void RunAsCoroutine(Action action)
        {
            StartCoroutine(ActionCoroutine(action));
        }
        /// <summary>
        /// StartCoroutine runs this up to the first yield immediately, so the action executes
        /// before RunAsCoroutine returns, and the coroutine ends one frame later.
        /// </summary>
        IEnumerator ActionCoroutine(Action action)
        {
            action.Invoke();
            yield return null;
        }

        public AssetManager GetAssetManager(string uri)
        {
            return new AssetManager(uri);
        }

        public Canvas FetchCanvas()
        {
            return FindObjectOfType<Canvas>();
        }

        void Update()
        {
            if (_moreAppsThumb.moreAppsClose)
            {
                // The flag is cleared before the event fires, so each close raises webViewClosed
                // once, always with true, and is dropped if nothing is subscribed.
                _moreAppsThumb.moreAppsClose = false;
                if (webViewClosed != null)
                    webViewClosed(true);
            }
        }
    }
}
