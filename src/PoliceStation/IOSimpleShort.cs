using Core.Enitites;

namespace PoliceStation
{
    /// <summary>
    /// Short item that reuses id 21 with its own drop targets.
    /// </summary>
    public class IOSimpleShort : IOSimple
    {
        public override void Init()
        {
            id = 21;
            onReleaseFilter.AddInteractors(5, 7,26, 29, 101, 25);
        }
    }
}
