/// <summary>Options for type of matchmaking lobbies.</summary>
public enum LobbyType : byte
{
    /// <summary>The default lobby.</summary>
    Default = 0,

    /// <summary>A lobby that supports SQL-like matchmaking filters.</summary>
    SqlLobby = 2
}
