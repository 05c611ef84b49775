/*
 * Draggable object tagged as a simple drag that can be released onto ids 3, 5, 7 and 4.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOSimpleRes : IObject
    {
        public override void Init()
        {
            id = IDS.SIMPLEDRAG;
            onReleaseFilter.AddInteractors(3, 5, 7, 4);
        }
    }

}
