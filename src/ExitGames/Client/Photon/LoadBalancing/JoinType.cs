namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>
    /// Kinds of room join operations.
    /// </summary>
    public enum JoinType
    {
        /// <summary>Creates a room.</summary>
        CreateRoom = 0,
        /// <summary>Joins a named room.</summary>
        JoinRoom = 1,
        /// <summary>Joins a random room.</summary>
        JoinRandomRoom = 2,
        /// <summary>Joins a room or creates it if it doesn't exist.</summary>
        JoinOrCreateRoom = 3
    }
}
