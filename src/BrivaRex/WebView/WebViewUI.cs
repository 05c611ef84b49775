/*
 * Builds, in Awake, a full-screen panel under the scene object named Canvas, with a black strip
 * along its top and a close button in the strip's top-left corner, all hidden at first.
 * OpenWebView shows the panel. A button click only sets a flag; the next Update then hides the
 * panel, clears the flag and raises webViewClosed with true.
 */
namespace BrivaRex.WebView
{
	using UnityEngine;
	using UnityEngine.UI;

	public class WebViewUI : MonoBehaviour
	{
		public delegate void WebViewClosed(bool status);
		public event WebViewClosed webViewClosed;

		public int stripHeight;
		private Canvas canvas;
		public GameObject webPanel;
		private GameObject buttonStrip;
		private GameObject closeButton;
		private GameObject closeButtonText;
		private bool webViewClose = false;

		/// <summary>
		/// Order matters: the strip is parented to webPanel and the button to the strip, so each
		/// step needs the object made before it.
		/// </summary>
		private void Awake()
		{
			CreatePanel();
			CreateButtonStrip();
			CreateCloseButton();
		}

		private void Update()
		{
			if(webViewClose)
			{
				webPanel.SetActive(false);
				webViewClose = false;
				if(webViewClosed != null)
				  webViewClosed(true);
			}

		}

		public void CreatePanel()
		{
			// Needs a GameObject named Canvas with a Canvas component in the scene when Awake
			// runs.
			canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
			webPanel = new GameObject("WebPanel");
			webPanel.AddComponent<Image>().color = new Color(0, 243, 255, 255);
			webPanel.transform.parent = canvas.transform;
			RectTransform webPanelRect = webPanel.GetComponent<RectTransform>();
			webPanelRect.anchorMax = new Vector2(1, 1);
			webPanelRect.anchorMin = new Vector2(0, 0);
			webPanelRect.anchoredPosition = new Vector2(0,0);
			// The anchors span the whole parent, and the zero offsets set afterwards replace this
			// size delta, so the panel exactly fills the canvas.
			webPanelRect.sizeDelta = new Vector2(Screen.width, Screen.height);
			webPanelRect.offsetMin = new Vector2(0,0);
			webPanelRect.offsetMax = new Vector2(0,0);
			webPanel.SetActive(false);
		}

		void CreateButtonStrip()
		{
			buttonStrip = new GameObject("ButtonStrip");
			buttonStrip.transform.parent = webPanel.transform;
			buttonStrip.AddComponent<Image>().color = Color.black;
			RectTransform stripRect = buttonStrip.GetComponent<RectTransform>();
			stripRect.anchorMax = new Vector2(1, 1);
			stripRect.anchorMin = new Vector2(0, 1);
			stripRect.anchoredPosition = new Vector2(0, 0);
			stripRect.pivot = new Vector2(0.5f, 1);
			// Anchored to the top edge across the full width; an offsetMin.y of -50 with offsetMax
			// at zero gives a strip 50 units tall hanging down from the top.
			stripRect.offsetMin = new Vector2(0,-50);
			stripRect.offsetMax = new Vector2(0, 0);
			webPanel.SetActive(false);
		}

		void CreateCloseButton()
		{
			closeButton = new GameObject("CloseButton");
			closeButton.transform.parent = buttonStrip.transform;
			closeButton.AddComponent<Image>().sprite = null;

			// The click only sets a flag, so the panel is hidden and the event raised on the next
			// Update.
			closeButton.AddComponent<Button>().onClick.AddListener(() => { CloseWebView(); });
			RectTransform closeButtonRect = closeButton.GetComponent<RectTransform>();
			closeButtonRect.anchorMax = new Vector2(0, 1);
			closeButtonRect.anchorMin = new Vector2(0, 1);
			closeButtonRect.anchoredPosition = new Vector2(0, 0);
			closeButtonRect.pivot = new Vector2(0, 1);
		}

		public void OpenWebView()
		{
			webPanel.SetActive(true);
		}

		public void CloseWebView()
		{
			webViewClose = true;
		}
	}
}
