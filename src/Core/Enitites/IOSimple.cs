using Core.Enitites.Character;

namespace Core.Enitites {
    /// <summary>
    /// A plain thing: lands on the ground (3), surfaces (5), the cupboard (7), the trash (20) and
    /// hands (101); a hand it hovers over reaches for it.
    /// </summary>
    public class IOSimple : IObject {
        public override void Init() {
            onReleaseFilter.AddInteractors(3, 5, 7, 20, 101);
        }

        public override bool OnHover(IEntity interactor) {
            var hand = interactor as IEHand;
            if (hand) {
                return hand.OnNearbyInteractee(this);
            }

            return false;
        }
    }
}
