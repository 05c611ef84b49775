using Library;

namespace Core.Enitites {
    /// <summary>
    /// Furniture standing on the floor (id 3); subclasses set what lands on it, depth units in front
    /// of it, with lerpFunction.
    /// </summary>
    public class IEWall : IEntity {
        public float depth;
        protected LerpFunction lerpFunction;

        public override void Init() {
            id = 3;
            lerpFunction = LerpFunction.GetGroundHitFunction();
        }
    }
}
