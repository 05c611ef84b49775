namespace Core.Systems {
    /// <summary>
    /// Game-wide switches; entities play no sound while soundEnabled is false.
    /// </summary>
    public class SceneManager {
        public static bool soundEnabled = true;
    }
}
