using Core.Enitites;
namespace PoliceStation
{
    /// <summary>
    /// Holder that accepts only handcuffs (id 30).
    /// </summary>
    public class IOHandcuffHolder : IOChair {
        public override void Init() {
            id = 38;
            onReleaseFilter.AddInteractors(30);
        }
    }
}
