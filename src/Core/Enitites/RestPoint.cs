using UnityEngine;

namespace Core.Enitites {
    /// <summary>
    /// Anchor of a thing, relative to its pivot, that holders line up with their rest point.
    /// </summary>
    public class RestPoint : MonoBehaviour {
        public Vector2 restPoint;
    }
}
