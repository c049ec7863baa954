namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>Options for type of matchmaking lobbies. Used in JoinLobby and JoinRandom op.</summary>
    public enum LobbyType : byte
    {
        /// <summary>The default lobby.</summary>
        Default = 0,

        /// <summary>A lobby that supports SQL-like matchmaking filters.</summary>
        SqlLobby = 2,

        /// <summary>A lobby for asynchronous random matchmaking.</summary>
        AsyncRandomLobby = 3,
    }
}
