/*
 * Chair-style holder tagged as the tool handler that accepts only tools.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOToolHandler : IOChair
    {
        public override void Init()
        {
            id = IDS.HANDLER_TOOL;
            onReleaseFilter.AddInteractors(IDS.TOOL);

        }
    }

}
