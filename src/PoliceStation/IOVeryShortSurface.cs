using Core.Enitites;

namespace PoliceStation
{
    /// <summary>
    /// Very short surface, id 43, accepting the listed ids.
    /// </summary>
    public class IOVeryShortSurface : IOChair
    {
        public override void Init()
        {
            id = 43;
            onReleaseFilter.AddInteractors(24, 22, 23, 21, 8);
        }
    }
}
