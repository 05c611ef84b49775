namespace Core {
    /// <summary>
    /// Base of each game's id table (e.g. PoliceStation.IDS); the ids themselves are constants there.
    /// </summary>
    public class ID {
    }
}
