namespace BrivaRex.Localization
{
	/// <summary>
	/// The plug-in's translations; the game uses none yet.
	/// </summary>
	public class LocalizationManager
	{
	}
}
