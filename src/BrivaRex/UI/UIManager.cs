namespace BrivaRex.UI
{
	/// <summary>
	/// The plug-in's UI helpers; the game uses none yet.
	/// </summary>
	public class UIManager
	{
	}
}
