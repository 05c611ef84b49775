/*
 * Very short surface built on IOChair that accepts the mid- and short-sized item ids plus id 8,
 * the same set as IOShortSurface.
 */
using Core.Enitites;

namespace PoliceStation
{
    public class IOVeryShortSurface : IOChair
    {
        public override void Init()
        {
            id = IDS.VERYSHORTSURFACE;
            onReleaseFilter.AddInteractors(IDS.MIDBREADTH, IDS.MIDLENGHT, IDS.SHORTBREADTH, IDS.SHORTLENGHT, 8);
        }
    }
}
