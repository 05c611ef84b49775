/*
 * Mid-breadth item that can be released onto ids 5 and 7, the plate, the mid surface or id 101.
 */
using Core.Enitites;

namespace PoliceStation
{
    public class IOSimpleMid : IOSimple
    {       
        public override void Init()
        {
            id = IDS.MIDBREADTH;
            onReleaseFilter.AddInteractors(5,7, IDS.PLATE, IDS.MIDSURFACE, 101);
        
        }
    }
}
