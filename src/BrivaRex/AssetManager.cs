namespace BrivaRex
{
	/// <summary>
	/// Assets served from uri; the game loads none through it yet.
	/// </summary>
	public class AssetManager
	{
		public AssetManager(string uri)
		{
		}
	}
}
