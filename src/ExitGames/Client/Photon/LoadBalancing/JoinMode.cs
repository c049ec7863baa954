namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>Options for how to join rooms, e.g. if the room may be created or the conditions for joining.</summary>
    public enum JoinMode : byte
    {
        /// <summary>Enters a room (assumed to exist), no matter what properties it has. Used by "Join Room" feature.</summary>
        Default = 0,

        /// <summary>Enters a room if it's existing or creates it otherwise.</summary>
        CreateIfNotExists = 1,

        /// <summary>Used when you want to join a room again (after a disconnect).</summary>
        Rejoin = 2,
    }
}
