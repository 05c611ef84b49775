/*
 * Mid-length item that runs base setup, then accepts the plate, the mid, short and very short
 * surfaces, and id 100.
 */
using Core.Enitites;

namespace PoliceStation
{
    public class IOSimpleMidLen : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = IDS.MIDLENGHT;
            onReleaseFilter.AddInteractors(IDS.PLATE, IDS.MIDSURFACE, IDS.SHORTBREADTH, IDS.SHORTLENGHT, IDS.VERYSHORTSURFACE, 100);
        }
    }
}
