/*
 * Handcuff item that takes the handcuff id and accepts release onto ids 5 and 7 or onto the
 * handcuff holder.
 */
using Core.Enitites;
using Core.Enitites.Character;

namespace PoliceStation
{
    public class IOHandcuff : IOSimple 
    {
        public override void Init()
        {
            id = IDS.HANDCUFFS;
            onReleaseFilter.AddInteractors(5, 7, IDS.HANDLER_HANDCUFFS);
        }
    }
}
