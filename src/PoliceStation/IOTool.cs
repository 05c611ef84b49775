/*
 * Tool item that runs base setup, then takes the tool id and accepts release only onto the tool
 * handler.
 */
using Core.Enitites;
namespace PoliceStation
{
    public class IOTool : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = IDS.TOOL;
            onReleaseFilter.AddInteractors(IDS.HANDLER_TOOL);
        }
    }
}
