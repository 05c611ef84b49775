using Core.Enitites;
namespace PoliceStation
{
    /// <summary>
    /// Short surface accepting the listed ids.
    /// </summary>
    public class IOShortSurface : IOChair
    {
        public override void Init()
        {
            id = 26;
            onReleaseFilter.AddInteractors(
                24,
                22,
                23,
                21,
                8
                );
        }
    }
}
