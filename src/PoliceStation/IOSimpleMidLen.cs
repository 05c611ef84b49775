using Core.Enitites;

namespace PoliceStation
{
    /// <summary>
    /// Mid-length item with id 22.
    /// </summary>
    public class IOSimpleMidLen : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 22;
            onReleaseFilter.AddInteractors(29, 25, 23, 21, 43, 100);
        }
    }
}
