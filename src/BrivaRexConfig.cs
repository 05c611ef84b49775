/*
 * Holds the platform analytics keys, a server address, the remote thumbnail XML and version-info
 * locations, and legal page links. They are const strings in a static class, so each value is
 * compiled into the code that uses it.
 */
using UnityEngine;

public static class BrivaRexConfig {

	public const string FLURRY_ANDROID = "YOUR_FLURRY_ANDROID_KEY";
	public const string FLURRY_IOS = "YOUR_FLURRY_IOS_KEY";

	public const string SERVER_URL = "http://server.example";

	public const string XML_URL = "http://thumbs.example/xmlForThumbs/PretendPlaypolicestation_Android.xml";
	public const string VERSION_URL = "http://thumbs.example/versionInfo/PretendPlaypolicestation_Android.txt";
	
	public const string APP_STORE_URL = "";

	public const string PRIVACY_POLICY_URL = "http://www.developer.example/privacypolicy.php";
	public const string TERMS_OF_SERVICE_URL = "http://developer.example/terms_of_service.php";

}
