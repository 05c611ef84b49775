/*
 * Chair-style holder that accepts only the handcuffs, matching IOHandcuff's filter.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOHandcuffHolder : IOChair {
        public override void Init() {
            id = IDS.HANDLER_HANDCUFFS;
            onReleaseFilter.AddInteractors(IDS.HANDCUFFS);
        }
    }
}
