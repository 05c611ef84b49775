using Core.Enitites;

namespace PoliceStation
{
    /// <summary>
    /// Mid item, id 24.
    /// </summary>
    public class IOSimpleMid : IOSimple
    {       
        public override void Init()
        {
            id = 24;
            onReleaseFilter.AddInteractors(5,7, 29, 25, 101);
        
        }
    }
}
