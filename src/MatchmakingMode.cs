/// <summary>Options that affect how a room is picked when joining a random room.</summary>
public enum MatchmakingMode : byte
{
    /// <summary>Fills up rooms (oldest first). Default.</summary>
    FillRoom = 0,

    /// <summary>Distributes players across available rooms sequentially.</summary>
    SerialMatching = 1,

    /// <summary>Joins a random room.</summary>
    RandomMatching = 2
}
