/*
 * Object id 10 whose release filter adds 102, the id IEHead uses.
 */
namespace Core.Enitites
{
    public class IOHat : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 10;
            onReleaseFilter.AddInteractors(102);
        }
    }
}
