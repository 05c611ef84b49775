using Core.Enitites;
namespace PoliceStation
{
    /// <summary>
    /// Tool that fits only its handler (31).
    /// </summary>
    public class IOTool : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 32;
            onReleaseFilter.AddInteractors(31);
        }
    }
}
