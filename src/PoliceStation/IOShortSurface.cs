/*
 * Low surface built on IOChair that accepts the mid- and short-sized item ids plus id 8.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOShortSurface : IOChair
    {
        public override void Init()
        {
            id = IDS.SHORTSURFACE;
            onReleaseFilter.AddInteractors(
                IDS.MIDBREADTH,
                IDS.MIDLENGHT,
                IDS.SHORTBREADTH,
                IDS.SHORTLENGHT,
                8
                );
        }
    }
}
