/*
 * Plays the attached audio at start and shows a more-apps thumbnail only when the network looks
 * reachable. Loads the main scene asynchronously when play is pressed. An FPS coroutine fills a
 * label that is drawn on every GUI pass.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace PoliceStation{

	public class StartSceneController : MonoBehaviour {
		
		public Canvas moreAppsCanvas;
		public Button playButton;
		public GameObject loading;
		
		string fps;
		float frequency = 1.0f;
		GUIStyle guiStyle = new GUIStyle();

		void Start () {
			
			GetComponent<AudioSource>().Play();

			if(IsInternetOn() == true){       
				BrivaRex.PluginManager.Instance.moreAppsThumb.DisplayMoreAppsThumb(moreAppsCanvas);
			}
		}
		
		/// <summary>
		/// Disabling the button and showing the loading object first stops repeated presses while
		/// the scene loads.
		/// </summary>
		public void StartGame () {      
			playButton.enabled = false;
			loading.SetActive(true);
			SceneManager.LoadSceneAsync("MainScene");
		}
		
		/// <summary>
		/// Reachability only reports a possible network route, not a confirmed connection.
		/// </summary>
		bool IsInternetOn()
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
				return false;
			return true;
		}
		
		/// <summary>
		/// Counts frames across each WaitForSeconds wait and divides by elapsed real time. For
		/// example, 60 frames over 1.0 s gives "FPS: 60".
		/// </summary>
		IEnumerator FPS(){
			for ( ; ; )
			{
				// Capture frame-per-second
				int lastFrameCount = Time.frameCount;
				float lastTime = Time.realtimeSinceStartup;
				yield return new WaitForSeconds(frequency);
				float timeSpan = Time.realtimeSinceStartup - lastTime;
				int frameCount = Time.frameCount - lastFrameCount;
				
				// Display it
				fps = string.Format("FPS: {0}",Mathf.RoundToInt(frameCount / timeSpan));
			}	
		}

		void OnGUI(){
			GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.05f, 150, 20), fps, guiStyle);
		}
        
	}
}
