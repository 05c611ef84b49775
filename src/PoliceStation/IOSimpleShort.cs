/*
 * Short-length item that accepts ids 5 and 7, the short surface, the plate, id 101 or the mid
 * surface.
 */
using Core.Enitites;

namespace PoliceStation
{
    public class IOSimpleShort : IOSimple
    {
        public override void Init()
        {
            id = IDS.SHORTLENGHT;
            onReleaseFilter.AddInteractors(5, 7,IDS.SHORTSURFACE, IDS.PLATE, 101, IDS.MIDSURFACE);
        }
    }
}
