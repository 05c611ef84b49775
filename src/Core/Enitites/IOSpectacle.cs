/*
 * Object id 11 whose release filter adds 103, the id IEEyes uses.
 */
namespace Core.Enitites
{
	public class IOSpectacle : IOSimple
	{
		public override void Init()
		{
			base.Init();
            id = 11;
            onReleaseFilter.AddInteractors(103);
        }
	}
}
