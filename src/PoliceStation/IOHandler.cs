/*
 * Chair-style holder tagged as the key handler that accepts released keys only.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOHandler : IOChair
    {
        public override void Init()
        {
            id = IDS.HANDLER_KEY;
            onReleaseFilter.AddInteractors(IDS.KEY);
        }
    }
}
