namespace BrivaRex
{
	/// <summary>
	/// What the plug-in knows of the player; the game reads none of it yet.
	/// </summary>
	public class PlayerInfo
	{
		public static PlayerInfo GetPlayerInfo()
		{
			return new PlayerInfo();
		}
	}
}
