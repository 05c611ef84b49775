/*
 * Small item with the short-length id that runs base setup, then accepts the mid surface, the
 * short surface or id 100.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOSmallThings : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = IDS.SHORTLENGHT;
            onReleaseFilter.AddInteractors(IDS.MIDSURFACE, IDS.SHORTSURFACE, 100);
        }
    }
}
